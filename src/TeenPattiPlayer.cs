/*
 * Drives one seat's widgets from calls the table makes. It holds the seat's state and a turn
 * countdown that Update drains each frame, and it animates chips with DOTween. The local player's
 * see and side-show clicks become game messages wrapped in CMD_GAME_MESSAGE. SetTotalTurnTime
 * should come before SetHeadTimeCutdown so the fill ratio uses the right total.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One seat of the TeenPatti table: head, state label, turn countdown, chips and cards. Only the
/// local seat has a toolbar, a see button and a side-show panel in use.
/// </summary>
public class TeenPattiPlayer : MonoBehaviour
{
    /// <summary>
    /// SetState indexes this by the state's enum value, so it needs one entry per value, in enum
    /// order; a value past the nine entries throws.
    /// </summary>
    private static readonly string[] sStateText = { "", "Ready", "Seen", "Blind", "Chaal", "Packed", "Show", "Side Show", "Accepted" };

    [SerializeField]
    Text mNameText;

    [SerializeField]
    Text mScoreText;

    [SerializeField]
    Text mStateText;

    [SerializeField]
    GameObject mRoomMaster;

    [SerializeField]
    GameObject mZhuangJia;

    [SerializeField]
    Image mTimeImage;

    [SerializeField]
    Text mTimeText;

    [SerializeField]
    Text mFaMaText;

    [SerializeField]
    Transform mFaMaTarget;

    [SerializeField]
    float mFaMaTime = 0.5f;

    [SerializeField]
    TeenPattiUnOpenPoker mUnOpenPoker;

    [SerializeField]
    Image[] mOpenCardArray;

    [SerializeField]
    Button mSeeButton;

    [SerializeField]
    TeenPattiToolBar mToolBar;

    [SerializeField]
    Button mSideShowAcceptButton;

    [SerializeField]
    Button mSideShowRefuseButton;

    [SerializeField]
    ParticleSystem mWinParticle;

    private enTeenPattiState mState = enTeenPattiState.enTeenPattiState_Empty;

    /// <summary>
    /// Starts at 1 and is clamped to at least 1, so the fill ratio never divides by zero.
    /// </summary>
    private int mTotalTurnTime = 1;

    /// <summary>
    /// Seconds left in the turn; at zero Update stops counting down.
    /// </summary>
    private float mLeftTime = 0f;

    // A seat starts with nothing of a round shown.
    void Awake()
    {
        IniCard();
        mZhuangJia.SetActive(false);
        mFaMaText.gameObject.SetActive(false);
        mWinParticle.gameObject.SetActive(false);
        DisableTurnAnimation();
    }

    void OnEnable()
    {
        // Listeners are added on enable and removed on disable, so a seat shown and hidden
        // repeatedly never stacks duplicate handlers.
        mSeeButton.onClick.AddListener(HandleSeeEvent);
        mSideShowAcceptButton.onClick.AddListener(HandleSideShowAcceptEvent);
        mSideShowRefuseButton.onClick.AddListener(HandleSideShowRefuseEvent);
    }

    void OnDisable()
    {
        mSeeButton.onClick.RemoveListener(HandleSeeEvent);
        mSideShowAcceptButton.onClick.RemoveListener(HandleSideShowAcceptEvent);
        mSideShowRefuseButton.onClick.RemoveListener(HandleSideShowRefuseEvent);
    }

    void Update()
    {
        if (mLeftTime > 0f)
        {
            // Clamped at zero, so the last frame shows an empty ring and 0, after which the guard
            // stops updates; for example, 2.3 s left shows 3.
            mLeftTime = Mathf.Max(0f, mLeftTime - Time.deltaTime);
            // mLeftTime is a float, so the division is not integer division: 7.5 of 15 gives a
            // fillAmount of 0.5.
            mTimeImage.fillAmount = mLeftTime / mTotalTurnTime;
            mTimeText.text = ((int)Math.Ceiling(mLeftTime)).ToString();
        }
    }

    public void SetHead(ClientProto.RoomMember member, string strOwnerID)
    {
        mNameText.text = member.name;
        // Shows the owner marker only when this member's id equals the room owner id.
        mRoomMaster.SetActive(member.id == strOwnerID);
        gameObject.SetActive(true);
    }

    public string GetName()
    {
        return mNameText.text;
    }

    public Transform GetHeadTrans()
    {
        return transform;
    }

    public Transform GetPopkerTrans()
    {
        return mUnOpenPoker.transform;
    }

    public void SetScore(int iScore)
    {
        mScoreText.text = iScore.ToString();
    }

    /// <summary>
    /// bSelf: the local player's own state, shown by its cards and toolbar rather than a label.
    /// </summary>
    public void SetState(enTeenPattiState eState, bool bSelf)
    {
        mState = eState;
        mStateText.text = bSelf ? string.Empty : sStateText[(int)eState];
    }

    public enTeenPattiState GetState()
    {
        return mState;
    }

    public void Pack(bool bSelf)
    {
        SetState(enTeenPattiState.enTeenPattiState_Packed, bSelf);
    }

    public void SetZhuangJia(bool bZhuang)
    {
        mZhuangJia.SetActive(bZhuang);
    }

    public bool IsZhuang()
    {
        // The banker flag is read back from the marker's own active state, not kept in a separate
        // field.
        return mZhuangJia.activeSelf;
    }

    public void SetTotalTurnTime(int iTime)
    {
        // A zero or negative total becomes 1.
        mTotalTurnTime = Mathf.Max(1, iTime);
    }

    public void SetHeadTimeCutdown(int iTime)
    {
        mLeftTime = iTime;
        mTimeImage.fillAmount = mLeftTime / mTotalTurnTime;
        mTimeText.text = iTime.ToString();
        mTimeImage.gameObject.SetActive(true);
        mTimeText.gameObject.SetActive(true);
    }

    public void DisableTurnAnimation()
    {
        mLeftTime = 0f;
        mTimeImage.gameObject.SetActive(false);
        mTimeText.gameObject.SetActive(false);
    }

    /// <summary>
    /// The chip shows the stake and flies from the seat to the pot; callback gets the chip.
    /// </summary>
    public void SetFaMaAnimation(int iStake, Action<GameObject> callback)
    {
        GameObject obj = mFaMaText.gameObject;
        mFaMaText.text = iStake.ToString();
        // Resetting to the seat's local origin lets the one chip be reused for each stake; it
        // stays active at the target, and the callback decides what to do with it.
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(true);
        obj.transform.DOMove(mFaMaTarget.position, mFaMaTime).OnComplete(delegate ()
        {
            if (callback != null)
            {
                callback(obj);
            }
        });
    }

    public void IniCard()
    {
        // Hides the backs, faces, see button and side-show answers; the banker marker, chip and
        // score are left as they are.
        mUnOpenPoker.gameObject.SetActive(false);
        for (int i = 0; i < mOpenCardArray.Length; i++)
        {
            mOpenCardArray[i].gameObject.SetActive(false);
        }
        mSeeButton.gameObject.SetActive(false);
        ShowSideShow(false);
    }

    /// <summary>
    /// A seat whose faces are already shown (a forced see while the chips fly) keeps them shown.
    /// </summary>
    public void ProcessUnOpenPoker()
    {
        // The first face stands for all of them, since SetOpenCardList reveals faces from index 0.
        if (!mOpenCardArray[0].gameObject.activeSelf)
        {
            mUnOpenPoker.PlayUnOpenPokerAnimation();
        }
    }

    public void SetOpenCardList(int[] iCardList)
    {
        // Stops at the shorter of the two arrays; faces past that point keep whatever they showed
        // before, unless IniCard hid them.
        for (int i = 0; i < mOpenCardArray.Length && i < iCardList.Length; i++)
        {
            mOpenCardArray[i].sprite = CardConfig.GetSprite(CardConfig.GetCardSuit(iCardList[i]), CardConfig.GetCardWeight(iCardList[i]));
            mOpenCardArray[i].gameObject.SetActive(true);
        }
        mUnOpenPoker.gameObject.SetActive(false);
    }

    public void SetSeeButton(bool bShow)
    {
        mSeeButton.gameObject.SetActive(bShow);
    }

    public bool IsSeeVisable()
    {
        return mSeeButton.gameObject.activeSelf;
    }

    public void ShowSideShow(bool bShow)
    {
        mSideShowAcceptButton.gameObject.SetActive(bShow);
        mSideShowRefuseButton.gameObject.SetActive(bShow);
    }

    public bool IsSideShow()
    {
        // Only the accept button is checked; ShowSideShow keeps both buttons in step.
        return mSideShowAcceptButton.gameObject.activeSelf;
    }

    public void PlayWinPaticle()
    {
        mWinParticle.gameObject.SetActive(true);
        mWinParticle.Play();
    }

    public bool ToolBarShow()
    {
        // A seat without a toolbar reports false and ignores the toolbar calls below.
        return mToolBar != null && mToolBar.ToolBarShow();
    }

    public void ShowToolBar(TeenPattiToolBarData data)
    {
        if (mToolBar != null)
        {
            mToolBar.SetDisplay(data);
        }
    }

    public void SetToolBarChaal(bool bChaal)
    {
        if (mToolBar != null)
        {
            mToolBar.SetToolBarChaal(bChaal);
        }
    }

    public void ProcessAddSub(TeenPattiProto.SC_SUBS_GAME_CHANGESTAKE gameChangeStakeMsg)
    {
        if (mToolBar != null)
        {
            mToolBar.ProcessAddSub(gameChangeStakeMsg);
        }
    }

    void HandleSeeEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");
        // See carries no private data, so the message's privatedata is null.
        SendGameMessage((int)TeenPattiProto.command.SUBS_GAME_SEE, null);
    }

    void HandleSideShowAcceptEvent()
    {
        SendSideShowConfirm(true);
    }

    void HandleSideShowRefuseEvent()
    {
        SendSideShowConfirm(false);
    }

    /// <summary>
    /// Either answer closes the panel: EVENT_GLOBAL_SIDESHOW_CANCEL returns the seat to card-seen.
    /// </summary>
    void SendSideShowConfirm(bool bAccept)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");
        TeenPattiProto.CS_SUBS_GAME_SIDESHOW_CONFIRM confirm = new TeenPattiProto.CS_SUBS_GAME_SIDESHOW_CONFIRM();
        confirm.isAccept = bAccept;
        SendGameMessage((int)TeenPattiProto.command.SUBS_GAME_SIDESHOW_CONFIRM, JsonUtility.ToJson(confirm));
        // Fired locally right after sending, without waiting for any reply from the server.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_SIDESHOW_CANCEL, null);
    }

    void SendGameMessage(int iSubCmd, string strPrivateData)
    {
        ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
        msg.cmd = (int)ClientProto.command.CMD_GAME_MESSAGE;
        msg.subcmd = iSubCmd;
        msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        msg.body.privatedata = strPrivateData;
        // Every seat action goes out as CMD_GAME_MESSAGE, with its sub-command in subcmd and its
        // own JSON, if any, nested as the privatedata string.
        NetworkManager.Send(JsonUtility.ToJson(msg), false);
    }
}
