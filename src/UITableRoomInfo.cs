/*
 * Shows the current room's id and a played-of-total rounds counter on the table. SetDisplay fills
 * both from LobbyManager's room detail, with the counter at 0. When mRoomInfo is linked,
 * SetDisplay passes the private rule on to it. While the component is enabled, two global scene
 * events rewrite the counter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Room id and rounds of the current room; the game's own room info shows the private rule.
/// </summary>
public class UITableRoomInfo : MonoBehaviour
{
    [SerializeField]
    private Text mRoomIDText;

    [SerializeField]
    private Text mRoundsText;

    [SerializeField]
    private BaseTableRoomInfo mRoomInfo;

    void OnEnable()
    {
        // Paired with the unsubscribes in OnDisable, so the counter only follows scene events
        // while the component is enabled.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_COMMON_UPDATESCENE, HandleUpdateSceneEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_UPDATE_SCENE_INFO, HandleUpdateSceneInfoEvent);
    }

    void OnDisable()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_COMMON_UPDATESCENE, HandleUpdateSceneEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_UPDATE_SCENE_INFO, HandleUpdateSceneInfoEvent);
        }
    }

    private void HandleUpdateSceneEvent(int iEventID, System.Object args)
    {
        // Any other payload type makes this cast throw InvalidCastException.
        EventArgs_CommonUpdateScene scene = (EventArgs_CommonUpdateScene)args;
        ResetRounds(scene.iCurTurn, scene.iTotalGameCount);
    }

    private void HandleUpdateSceneInfoEvent(int iEventID, System.Object args)
    {
        EventArgs_UpdateSceneInfo scene = (EventArgs_UpdateSceneInfo)args;
        // Only the turn comes from the event; the total is the room detail's gamecount.
        ResetRounds(scene.mSceneInfo.body.iCurTurn, LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail().gamecount);
    }

    public void SetDisplay()
    {
        ClientProto.RoomDetail curRoom = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
        // Without room detail, both texts keep what they showed before.
        if (null == curRoom)
        {
            Debug.LogError("Invalid RoomDetail");
            return;
        }

        mRoomIDText.text = curRoom.roomid;
        ResetRounds(0, curRoom.gamecount);

        if (mRoomInfo != null)
        {
            mRoomInfo.SetDisplay(LMMonoSingleton<LobbyManager>.GetInstance().GetPrivateRule());
        }
    }

    public void ResetRounds(int cur, int total)
    {
        // For example, (3, 8) shows 3/8.
        mRoundsText.text = cur + "/" + total;
    }
}
