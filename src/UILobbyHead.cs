/*
 * Copies the current actor's name, id and card count into three labels, and stays subscribed to
 * the asset-refresh event only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's header in the lobby: name, id and room cards, refreshed when the assets change.
/// </summary>
public class UILobbyHead : MonoBehaviour
{
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mIDText;
    [SerializeField]
    private Text mCardText;

    void OnEnable()
    {
        GlobalEventNotify.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_REFRESHASSET, HandleRefreshAssetEvent);
    }

    void OnDisable()
    {
        // GetInstanceWithoutCreate avoids creating a new notifier during teardown, when the
        // singleton may already be gone.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_REFRESHASSET, HandleRefreshAssetEvent);
        }
    }

    public void SetDisplay()
    {
        ActorInfo info = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();
        if (info == null)
        {
            // With no actor info yet, the labels keep their previous text.
            return;
        }
        mNameText.text = info.mDisplayName;
        mIDText.text = "ID:" + info.mUserID;
        mCardText.text = info.mCard.ToString();
    }

    private void HandleRefreshAssetEvent(int iEventID, object args)
    {
        SetDisplay();
    }
}
