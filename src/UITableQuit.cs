/*
 * Holds one quit-dialog payload and the dialog itself, whose two roots switch on bMaster: the
 * leave and dismiss panel, or the dismissal vote. UpdateData builds the vote text from the
 * server's dismiss-agree message and then calls SetDisplay itself. Every button handler forwards
 * to TableManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableQuitData
{
    /// <summary>
    /// True selects the leave and dismiss panel; false selects the vote panel.
    /// </summary>
    public bool bMaster;

    public ClientProto.SC_CMD_DISMISS_ROOM_AGREE mRoomDissAgree;
}

/// <summary>
/// Quit dialog: the player's own back button offers leave and dismiss; a dismiss request shows the vote.
/// </summary>
public class UITableQuit : MonoBehaviour
{
    [SerializeField]
    private GameObject mMasterRoot;

    [SerializeField]
    private Button mLeaveButton;

    [SerializeField]
    private Button mDismissButton;

    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private GameObject mVoteRoot;

    [SerializeField]
    private Text mApplyText;

    [SerializeField]
    private Text mChooseText;

    [SerializeField]
    private Text mRemainText;

    [SerializeField]
    private Button mAgreeButton;

    [SerializeField]
    private Button mRefuseButton;

    void OnEnable()
    {
        mLeaveButton.onClick.AddListener(HandleLeaveEvent);
        // Dismiss shares the Agree handler, so asking to dismiss sends an agree vote.
        mDismissButton.onClick.AddListener(HandleAgreeEvent);
        mCloseButton.onClick.AddListener(CloseQuit);
        mAgreeButton.onClick.AddListener(HandleAgreeEvent);
        mRefuseButton.onClick.AddListener(HandleRefuseEvent);
    }

    void OnDisable()
    {
        mLeaveButton.onClick.RemoveListener(HandleLeaveEvent);
        mDismissButton.onClick.RemoveListener(HandleAgreeEvent);
        mCloseButton.onClick.RemoveListener(CloseQuit);
        mAgreeButton.onClick.RemoveListener(HandleAgreeEvent);
        mRefuseButton.onClick.RemoveListener(HandleRefuseEvent);
    }

    public void SetDisplay(TableQuitData data)
    {
        mMasterRoot.SetActive(data.bMaster);
        // Exactly one of the two roots is visible.
        mVoteRoot.SetActive(!data.bMaster);
        this.gameObject.SetActive(true);
    }

    public void UpdateData(TableQuitData data)
    {
        ClientProto.SC_CMD_DISMISS_ROOM_AGREE_body body = data.mRoomDissAgree.body;
        LobbyManager lobby = LMMonoSingleton<LobbyManager>.GetInstance();
        string strMyID = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo().mUserID;
        bool bChosen = false;

        string strChoose = string.Empty;
        // Each voter gets one line: a name, then ': agree' or ': refuse', or ': ...' for any other
        // state.
        for (int i = 0; i < body.chooseList.Length; i++)
        {
            ClientProto.LeaveChoose choose = body.chooseList[i];
            ClientProto.enChoose eState = (ClientProto.enChoose)choose.chooseState;
            bool bAnswered = eState == ClientProto.enChoose.enChoose_Agree || eState == ClientProto.enChoose.enChoose_Refuse;
            strChoose += lobby.GetUserNameByUserID(choose.userid) + ": " + (bAnswered ? (eState == ClientProto.enChoose.enChoose_Agree ? "agree" : "refuse") : "...") + "\n";
            // The local player's buttons hide once their own entry shows agree or refuse, so they
            // cannot vote again from here.
            if (choose.userid == strMyID && bAnswered)
            {
                bChosen = true;
            }
        }

        mApplyText.text = lobby.GetUserNameByUserID(body.applyUserId);
        mChooseText.text = strChoose;
        // remaindSec is shown as sent; nothing here counts it down, so it changes only with the
        // next UpdateData.
        mRemainText.text = body.remaindSec.ToString();
        mAgreeButton.gameObject.SetActive(!bChosen);
        mRefuseButton.gameObject.SetActive(!bChosen);
        // Showing the dialog last means all the texts are filled before it appears.
        SetDisplay(data);
    }

    public void CloseQuit()
    {
        this.gameObject.SetActive(false);
    }

    void HandleLeaveEvent()
    {
        LMMonoSingleton<TableManager>.GetInstance().SendLeaveReq();
    }

    void HandleAgreeEvent()
    {
        LMMonoSingleton<TableManager>.GetInstance().SendDismissRoomAgree(true);
    }

    void HandleRefuseEvent()
    {
        LMMonoSingleton<TableManager>.GetInstance().SendDismissRoomAgree(false);
    }
}
