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
