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
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_COMMON_UPDATESCENE, HandleUpdateSceneEvent);
    }

    void OnDisable()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_COMMON_UPDATESCENE, HandleUpdateSceneEvent);
    }

    private void HandleUpdateSceneEvent(int iEventID, System.Object args)
    {
        EventArgs_CommonUpdateScene scene = (EventArgs_CommonUpdateScene)args;
        ResetRounds(scene.iCurTurn, scene.iTotalGameCount);
    }

    public void SetDisplay()
    {
        ClientProto.RoomDetail curRoom = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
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
        mRoundsText.text = cur + "/" + total;
    }
}
