/*
 * Drives the four-seat Lpmj table view. It listens for ready, room-update and game-start
 * notifications, decodes each server game sub-message from its JSON private data, and forwards the
 * result to the LpmjPlayer seats and to the room info, countdown and result panels. Server chairs
 * are turned into screen views by GetViewIDFromChair, and the local user's chair (mMasterChair)
 * always maps to view 0, so doRoomUpdate must set mMasterChair before any mapping runs. Game start
 * plays a timed dice coroutine. Operate notifies that arrive during it are held in mPendingNotify
 * and applied when it ends. Cards are ints with a group in the high nibble and a 1-based value in
 * the low nibble, and they convert to and from a flat 0-based index.
 */
using ClientProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LpmjTable : BaseTable
{
    /// <summary>
    /// Seat objects indexed by view ID, not by chair. doRoomUpdate fills indices 0 to 3, so at
    /// least four entries are needed.
    /// </summary>
    public LpmjPlayer[] mPlayerList;

    public Button mPlayButton;
    public LpmjRoomInfo mRoomInfo;
    public UICountDown mCountDown;
    /// <summary>
    /// One direction marker per view. UpdateCurDir shows only the marker whose index matches the
    /// current chair's view.
    /// </summary>
    public Image[] mDirection;
    public LpmjGameResult mGameResult;
    public LpmjGameRecordRoot mGameRecordRoot;
    
    /// <summary>
    /// Six frame sequences for the red die, one per face value, and PlaySlice plays sequence
    /// value-1. Every red and white sequence must have at least as many frames as mRedSlice1,
    /// because that length drives both frame loops.
    /// </summary>
    public Sprite[] mRedSlice1;
    public Sprite[] mRedSlice2;
    public Sprite[] mRedSlice3;
    public Sprite[] mRedSlice4;
    public Sprite[] mRedSlice5;
    public Sprite[] mRedSlice6;

    public Sprite[] mWhiteSlice1;
    public Sprite[] mWhiteSlice2;
    public Sprite[] mWhiteSlice3;
    public Sprite[] mWhiteSlice4;
    public Sprite[] mWhiteSlice5;
    public Sprite[] mWhiteSlice6;

    public Image mRedSlice;
    public Image mWhiteSlice;

    public Sprite[] mHuEffectList;
    public Text mLeftCardCount;
    public Sprite mChiSprite;
    public Sprite mPengSprite;
    public Sprite mGangSprite;

    /// <summary>
    /// Card encoding puts the group (0x00, 0x10, 0x20, 0x30) in the high nibble and the 1-based
    /// value in the low nibble, so 0x23 is group 2, value 3.
    /// </summary>
    public static int MASK_COLOR = 0xF0;
    public static int MASK_VALUE = 0x0F;

    /// <summary>
    /// Chair of the local user. Every chair/view conversion is a rotation or case split relative to
    /// it.
    /// </summary>
    [HideInInspector] public int mMasterChair;
    /// <summary>
    /// Stays -1 until a game-start or scene message sets the banker.
    /// </summary>
    [HideInInspector] public int mBankChair = -1;
    [HideInInspector] public bool mIsGameStarted;
    /// <summary>
    /// Encoded card, derived from the server's magicIndex through IndexToCard.
    /// </summary>
    [HideInInspector] public int mMagicCard;
    /// <summary>
    /// The card one value below mMagicCard within its range, computed by CalcOrginFromBaoIndex.
    /// </summary>
    [HideInInspector] public int mOriginBaoCard;

    private int[] mSzSliceCount;
    private int mCurChair;
    private int mPopingCard;

    /// <summary>
    /// Set on the first Update, so the on-loaded dispatch runs once per instance.
    /// </summary>
    private bool mProcessedPendingMsg;
    [HideInInspector]public GameObject mLastDiscardFlag;
    /// <summary>
    /// Chair of the most recent discard, or -1 after a discard has been removed.
    /// </summary>
    [HideInInspector] public int mLastDiscardUser = -1;

    /// <summary>
    /// True while ContinueStart waits and plays the dice. While it is set, ProcessOperateNotify
    /// stores notifies in mPendingNotify instead of showing them.
    /// </summary>
    private bool mIsInSliceAnimation;
    private LpmjProto.SC_SUBS_OPERATE_NOTIFY mPendingNotify;

    private void Start()
    {
        // Start runs before the first Update, so the room info is bound and the panels are hidden
        // before Update dispatches any loaded messages.
        mRoomInfo.BindTable(this);

        mGameResult.gameObject.SetActive(false);
        mGameRecordRoot.gameObject.SetActive(false);
        mLeftCardCount.gameObject.SetActive(false);

        LobbyManager.GetInstance().CacheMemberIcon();

        SoundManager.GetInstance().PlayBG("LPMJ_game_music");
    }
    


    /// <summary>
    /// Refreshes each seat before a new round by mapping its stored chair back to a view. After
    /// doRoomUpdate, seat i holds the chair of view i, so each seat refreshes itself.
    /// </summary>
    public void updateBeforeNextGame()
    {
        for(int index = 0; index < mPlayerList.Length; index++)
        {
            int viewId = GetViewIDFromChair(mPlayerList[index].mChairID);
            mPlayerList[viewId].updateRoomDisplay();
        }
    }

    private void Update()
    {
        // Runs only on the first frame, so the sub-rule's on-loaded dispatch reaches a table that
        // Start has already set up. With no current table nothing is dispatched, and the flag
        // still stays set.
        if (!mProcessedPendingMsg)
        {
            mProcessedPendingMsg = true;

            Table curTable = TableManager.GetInstance().GetTable();
            if (curTable != null)
            {
                LpmjSubRule rule = curTable.GetTableSubRule<LpmjSubRule>();
                rule.DispatchMessageOnLoaded();
            }
        }
    }

    private void OnEnable()
    {
        // Handlers added here are removed in OnDisable, so each enable is matched by exactly one
        // removal.
        GlobalEventNotify.GetInstance().SubscribeEvent(102, processReadyEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(107, ProcessRoomUpdate);

        NetworkManager.AddListerner(ClientProto.command.CMD_GAME_START, ProcessGameStart);

        // Chairs are assigned to the seats at once, before any game message arrives.
        doRoomUpdate();
    }

    private void OnDisable()
    {
        // Unsubscribes only when the notifier already exists, so disabling never goes through
        // GetInstance when no notifier is present.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().UnSubscribeEvent(102, processReadyEvent);
            GlobalEventNotify.GetInstance().UnSubscribeEvent(107, ProcessRoomUpdate);

            NetworkManager.RemoveListerner(command.CMD_GAME_START, ProcessGameStart);
        }

        if (SoundManager.GetInstanceWithoutCreate() != null)
        {
            SoundManager.GetInstance().StopBG();
        }
    }

    /// <summary>
    /// Returns the card one value below mMagicCard and wraps to the top of its range. The ranges
    /// 0x01-0x09, 0x11-0x19, 0x21-0x29, 0x31-0x34 and 0x35-0x37 each wrap separately. For example,
    /// 0x25 gives 0x24, 0x11 gives 0x19 and 0x35 gives 0x37. Any other value gives 0.
    /// </summary>
    private int CalcOrginFromBaoIndex()
    {
        if (mMagicCard >= 0x1 && mMagicCard <= 0x9)
        {
            if (mMagicCard > 0x1)
            {
                return mMagicCard - 1;
            }
            else
            {
                return 0x9;
            }
        }
        else if (mMagicCard >= 0x11 && mMagicCard <= 0x19)
        {
            if (mMagicCard > 0x11)
            {
                return mMagicCard - 1;
            }
            else
            {
                return 0x19;
            }
        }
        else if (mMagicCard >= 0x21 && mMagicCard <= 0x29)
        {
            if (mMagicCard > 0x21)
            {
                return mMagicCard - 1;
            }
            else
            {
                return 0x29;
            }
        }
        else if (mMagicCard >= 0x31 && mMagicCard <= 0x34)
        {
            if (mMagicCard > 0x31)
            {
                return mMagicCard - 1;
            }
            else
            {
                return 0x34;
            }
        }
        else if (mMagicCard >= 0x35 && mMagicCard <= 0x37)
        {
            if (mMagicCard > 0x35)
            {
                return mMagicCard - 1;
            }
            else
            {
                return 0x37;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Turns a flat index into an encoded card. Indices below 27 (0x1B) split into groups of nine,
    /// so 10 gives (1 &lt;&lt; 4) | 2 = 0x12. From 27 upward the group is 0x30 and the value counts
    /// from 1, so 27 gives 0x31 and 33 gives 0x37.
    /// </summary>
    public static int IndexToCard(int iIndex)
    {
        if (iIndex < 0x1B)
        {
            return (iIndex / 9) << 4 | (iIndex % 9 + 1);
        }
        else
        {
            return 0x30 | (iIndex - 0x1B + 1);
        }
    }

    /// <summary>
    /// Inverse of IndexToCard, computed as group times nine plus value minus one. So 0x12 gives 9 +
    /// 2 - 1 = 10, and 0x31 gives 27 + 1 - 1 = 27.
    /// </summary>
    public static int CardToIndex(int card)
    {
        return ((card & MASK_COLOR) >> 4) * 9 + (card & MASK_VALUE) - 1;
    }

    /// <summary>
    /// Reads the round data from the JSON in body.privatedata and broadcasts the turn counter as
    /// event 128. It then stores banker, dice values, remaining count and magic card before
    /// ContinueStart deals the hands.
    /// </summary>
    private void ProcessGameStart(JsonMessage jsonMsg)
    {
        mIsGameStarted = true;
        SC_CMD_GAME_START scStartMsg = jsonMsg.Parse<SC_CMD_GAME_START>();

        string private_data = scStartMsg.body.privatedata;
        RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();

        LpmjProto.SC_SUBS_GAME_START gameMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_START>(private_data);

        EventArgs_CommonUpdateScene scEvent;
        scEvent = new EventArgs_CommonUpdateScene();
        scEvent.iCurTurn = gameMsg.curTurn;
        scEvent.iTotalGameCount = gameMsg.totalTurn;

        GlobalEventNotify.GetInstance().SetEvent(128, scEvent);

        mBankChair = gameMsg.bankUser;
        mSzSliceCount = gameMsg.sliceCount;
        // The remaining count is tail minus 13 per member minus one, so tail 136 with four members
        // shows 136 - 52 - 1 = 83. ProcessPushMessage parses this text back, so it must stay a
        // plain integer.
        mLeftCardCount.text = "" + (gameMsg.tail - 13 * roomDetail.memberlist.Length - 1);


        // The turn marker starts on the banker's chair and stays there until a pop, push or
        // operate message moves it.
        mCurChair = mBankChair;
        UpdateCurDir();

        mMagicCard = IndexToCard(gameMsg.magicIndex);

        // Hands, discards and the magic-card display are set only after the coroutine's delays, so
        // they lag this method by several seconds.
        StartCoroutine(ContinueStart(roomDetail, gameMsg));

        SoundManager.GetInstance().PlaySound("LPMJ_GAME_START");

        GlobalEventNotify.GetInstance().SetEvent(108, null);

    }    

    /// <summary>
    /// Plays two dice rolls from sliceCount, which needs four entries, each from 1 to 6. Entries 0
    /// and 1 pick the red and white sequences for the first roll, and entries 2 and 3 for the
    /// second. Each roll steps through its frames at 0.1 s, then holds the last frame for 1 s. Both
    /// dice images are hidden at the end.
    /// </summary>
    private IEnumerator PlaySlice(LpmjProto.SC_SUBS_GAME_START scStartMsg)
    {

        mRedSlice.gameObject.SetActive(true);
        mWhiteSlice.gameObject.SetActive(true);

        SoundManager.GetInstance().PlaySound("LPMJ_DICE");

        Sprite[][] redList = new Sprite[][] { mRedSlice1, mRedSlice2, mRedSlice3, mRedSlice4, mRedSlice5, mRedSlice6 };
        Sprite[][] whiteList = new Sprite[][] { mWhiteSlice1, mWhiteSlice2, mWhiteSlice3, mWhiteSlice4, mWhiteSlice5, mWhiteSlice6 };

        int tmp1 = scStartMsg.sliceCount[0] - 1;
        int tmp2 = scStartMsg.sliceCount[1] - 1;
        for (int i = 0; i < redList[0].Length; i++)
        {
            mRedSlice.sprite = redList[tmp1][i];
            mWhiteSlice.sprite = whiteList[tmp2][i];

            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1f);


        tmp1 = scStartMsg.sliceCount[2] - 1;
        tmp2 = scStartMsg.sliceCount[3] - 1;
        SoundManager.GetInstance().PlaySound("LPMJ_DICE");
        for (int i = 0; i < redList[0].Length; i++)
        {
            mRedSlice.sprite = redList[tmp1][i];
            mWhiteSlice.sprite = whiteList[tmp2][i];

            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1f);

        mRedSlice.gameObject.SetActive(false);
        mWhiteSlice.gameObject.SetActive(false);
    }


    /// <summary>
    /// Starts with a 2 s pause and then the dice animation, and mIsInSliceAnimation stays set
    /// throughout so operate notifies are deferred. Only the local user's seat gets real card
    /// values. The banker's seat shows 14 hidden cards and every other seat shows 13.
    /// </summary>
    private IEnumerator ContinueStart(RoomDetail roomDetail, LpmjProto.SC_SUBS_GAME_START scStartMsg)
    {
        mIsInSliceAnimation = true;
        yield return new WaitForSeconds(2);

        yield return PlaySlice(scStartMsg);

        //设置牌桌上的信息
        for (int i = 0; i < roomDetail.memberlist.Length; i++)
        {
            int viewId = GetViewIDFromChair(roomDetail.memberlist[i].chair);
            if (roomDetail.memberlist[i].chair == mMasterChair)
            {
                mPlayerList[viewId].SetHandCardInfo(null, scStartMsg.szCardList, scStartMsg.szCardList.Length);
            }
            else if (roomDetail.memberlist[i].chair == mBankChair)
            {
                mPlayerList[viewId].SetHandCardInfo(null, null, 14);
            }
            else
            {
                mPlayerList[viewId].SetHandCardInfo(null, null, 13);
            }

            mPlayerList[viewId].SetDiscardCardList(new int[] { });
            mPlayerList[viewId].updateRoomDisplay();
        }


        // The magic and origin cards are shown only now, after the hands are dealt.
        mOriginBaoCard = CalcOrginFromBaoIndex();
        mRoomInfo.UpdateBaoDisplay();

        mCountDown.Reset();
        mIsInSliceAnimation = false;
        // Only the last notify deferred during the animation is applied, because
        // ProcessOperateNotify overwrites mPendingNotify each time.
        if (mPendingNotify != null)
        {
            mPlayerList[0].SetOperateNotify(mPendingNotify);
            mPendingNotify = null;
        }

        mLeftCardCount.gameObject.SetActive(true);
        SoundManager.GetInstance().PlaySound("LPMJ_SEND_CARD");
    }

    private void UpdateCurDir()
    {
        int viewID = GetViewIDFromChair(mCurChair);

        for (var i = 0; i < mDirection.Length; i++)
        {
            mDirection[i].gameObject.SetActive(i == viewID);
        }
    }

    /// <summary>
    /// Marks the matching member ready in the shared RoomDetail and refreshes only that seat. An
    /// unknown user ID changes nothing. args must be an EventArgs_GameReady, or the cast throws.
    /// </summary>
    private void processReadyEvent(int evenetID, object args)
    {
        EventArgs_GameReady readyEvent = (EventArgs_GameReady)args;
        RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();

        for (int i = 0; i < roomDetail.memberlist.Length; i++)
        {
            if (roomDetail.memberlist[i].id == readyEvent.mUserid)
            {
                roomDetail.memberlist[i].bReady = true;

                int viewId = GetViewIDFromChair(roomDetail.memberlist[i].chair);
                mPlayerList[viewId].updateRoomDisplay();

                break;
            }
        }
    }

    /// <summary>
    /// With four members, view and chair differ by a rotation of mMasterChair, so master 2 and view
    /// 1 give chair 3. With two members, view 0 is the local chair and view 2 is the other of
    /// chairs 0 and 1. Views 1 and 3 map to chairs 2 and 3.
    /// </summary>
    public int GetChairFromViewID(int iViewID)
    {
        RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();

        if (roomDetail.memberlist.Length == 2)
        {
            if (iViewID == 0)
            {
                return mMasterChair;
            }
            else if (iViewID == 2)
            { 
                return (mMasterChair + 1) % 2;
            }
            else if (iViewID == 1)
            {
                return 2;
            }
            else if (iViewID == 3)
            {
                return 3;
            }
        }
        return (iViewID + mMasterChair) % 4;
    }

    /// <summary>
    /// Inverse of GetChairFromViewID. With four members, master chair 2 and chair 1 give (1 + 4 -
    /// 2) % 4 = 3. With two members, the local chair and the other of chairs 0 and 1 land on
    /// opposite views 0 and 2. A chair matching no case falls through to the rotation.
    /// </summary>
    public int GetViewIDFromChair(int iChair)
    {

        RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();

        if (roomDetail.memberlist.Length == 2)
        {
            if (iChair == mMasterChair)
            {
                return 0;
            }
            else if (iChair == (mMasterChair + 1) % 2)
            {
                return 2;
            }
            else if (iChair == 2)
            {
                return 1;
            }
            else if (iChair == 3)
            {
                return 3;
            }
        }
        return (iChair + 4 - mMasterChair) % 4;
    }

    /// <summary>
    /// Finds the local user's chair by user ID and skips null entries. Returns 0 when the room
    /// detail, its member list or the user is missing.
    /// </summary>
    private int GetMasterChair()
    {
        RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();
        if (roomDetail == null || roomDetail.memberlist == null)
        {
            return 0;
        }
        for (int i = 0; i < roomDetail.memberlist.Length; i++)
        {
            if (roomDetail.memberlist[i] == null)
            {
                continue;
            }
            if (roomDetail.memberlist[i].id == ActorManager.GetInstance().GetActorInfo().mUserID)
            {
                return roomDetail.memberlist[i].chair;
            }
        }
        return 0;
    }

    /// <summary>
    /// mMasterChair must be set before the view-to-chair mapping runs. GetMasterRoomMember returns
    /// null if the local user is not in the member list, and then no play button is offered.
    /// </summary>
    private void doRoomUpdate()
    {
        mMasterChair = GetMasterChair();
        for (int i = 0; i < 4; i++)
        {
            mPlayerList[i].mChairID = GetChairFromViewID(i);
            mPlayerList[i].updateRoomDisplay();
        }
        RoomMember masterRoomMember = GetMasterRoomMember();
        mPlayButton.gameObject.SetActive(masterRoomMember != null && !masterRoomMember.bReady);
    }

    /// <summary>
    /// Returns the member whose ID matches the local user's, or null when none matches.
    /// </summary>
    private RoomMember GetMasterRoomMember()
    {
        RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();
        for (int i = 0; i < roomDetail.memberlist.Length; i++)
        {
            if (roomDetail.memberlist[i].id == ActorManager.GetInstance().GetActorInfo().mUserID)
            {
                return roomDetail.memberlist[i];
            }
        }
        return null;
    }

    private void ProcessRoomUpdate(int evenetID, object args)
    {
        doRoomUpdate();
    }

    public override void SetDisplay()
    {
        //不用去刷新按钮
        return;
    }

    /// <summary>
    /// Parses the outer message, then decodes body.privatedata as the type that matches subcmd and
    /// passes it to the matching handler. Subcmds not listed are ignored.
    /// </summary>
    public override void ProcessGameMessage(EventArgs_GameMessage gameMsg)
    {
        JsonMessage jsonMsg = gameMsg.message;
        ClientProto.SC_CMD_GAME_MESSAGE subMsg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

        switch (subMsg.subcmd)
        {
            case 8:
                {
                    LpmjProto.SC_SUBS_GAME_SCENE scSceneMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_SCENE>(subMsg.body.privatedata);
                    ProcessGameSceneMessage(scSceneMsg);
                }
                break;

            case 2:
                {
                    LpmjProto.SC_SUBS_GAME_POPCARD popCardMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_POPCARD>(subMsg.body.privatedata);
                    ProcessPopCardMessage(popCardMsg);
                }
                break;
            case 3:
                {
                    LpmjProto.SC_SUBS_GAME_PUSHCARD pushCardMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_PUSHCARD>(subMsg.body.privatedata);
                    ProcessPushMessage(pushCardMsg);
                }
                break;
            case 9:
                {
                    LpmjProto.SC_SUBS_GAME_ADDDISCARD addDiscardMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_ADDDISCARD>(subMsg.body.privatedata);
                    ProcessAddDiscardMessage(addDiscardMsg);
                }
                break;
          
            case 10:
                {
                    LpmjProto.SC_SUBS_GAME_REMOVEDISCARD removeDiscardMsg
                        = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_REMOVEDISCARD>(subMsg.body.privatedata);
                    ProcessRemoveDiscardMessage(removeDiscardMsg);
                }
                break;
            
            case 4:
                {
                    LpmjProto.SC_SUBS_OPERATE_NOTIFY notifyMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_OPERATE_NOTIFY>(subMsg.body.privatedata);
                    ProcessOperateNotify(notifyMsg);

                }
                break;
            case 7:
                {
                    LpmjProto.SC_SUBS_GAME_OPERATE operateMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_OPERATE>(subMsg.body.privatedata);
                    ProcessOperateResult(operateMsg);
                }
                break;

            case 5:
                {
                    LpmjProto.SC_SUBS_GAME_CONCLUDE concludeMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_CONCLUDE>(subMsg.body.privatedata);
                    ProcessConcludeMsg(concludeMsg);
                }
                break;
            case 6:
                {
                    LpmjProto.SC_SUBS_GAME_RECORD recordMsg = JsonUtility.FromJson<LpmjProto.SC_SUBS_GAME_RECORD>(subMsg.body.privatedata);
                    ProcessGameRecordMsg(recordMsg);
                }
                break;
        }
    }

    private void ProcessGameRecordMsg(LpmjProto.SC_SUBS_GAME_RECORD recordMsg)
    {
        mGameRecordRoot.UpdateDisplay(this, recordMsg);
    }

    private void ProcessConcludeMsg(LpmjProto.SC_SUBS_GAME_CONCLUDE concludeMsg)
    {
        // The round is over: ready marks from now on are for the next round.
        RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();
        for(int index = 0; index < roomDetail.memberlist.Length;index++)
        {
            roomDetail.memberlist[index].bReady = false;
        }
        StartCoroutine(ShowConcludeInfo(concludeMsg));
    }

    /// <summary>
    /// Shows each result's hu effect at once. The local seat also gets a win sound when its
    /// huKindMask is above 0 and a lose sound otherwise. After 2 s the effects are hidden and each
    /// resultScore is added to the shown score, so 10 and -3 give 7. The result panel then opens
    /// and mIsGameStarted is cleared.
    /// </summary>
    private IEnumerator ShowConcludeInfo(LpmjProto.SC_SUBS_GAME_CONCLUDE concludeMsg)
    {
        for (int i = 0; i < concludeMsg.resultList.Length; i++)
        {
            int chair = concludeMsg.resultList[i].chair;
            int viewID = GetViewIDFromChair(chair);

            mPlayerList[viewID].SetHuEffect(concludeMsg.resultList[i].huKindMask, mHuEffectList);

            if (viewID == 0)
            {
                if (concludeMsg.resultList[i].huKindMask > 0)
                {
                    SoundManager.GetInstance().PlaySound("LPMJ_GAME_WIN");
                }
                else
                {
                    SoundManager.GetInstance().PlaySound("LPMJ_GAME_LOSE");
                }
            }
        }
        yield return new WaitForSeconds(2);
        for (int i = 0; i < concludeMsg.resultList.Length; i++)
        {
            int chair = concludeMsg.resultList[i].chair;
            int viewID = GetViewIDFromChair(chair);
            mPlayerList[viewID].HideHuEffect();
            mPlayerList[viewID].UpdateScore(mPlayerList[viewID].mScoreValue + concludeMsg.resultList[i].resultScore);
        }

        mGameResult.gameObject.SetActive(true);
        mGameResult.UpdateGameResult(this, concludeMsg);
        mIsGameStarted = false;
    }

    /// <summary>
    /// The operating chair takes the turn. Every seat's popping card is hidden and its hand
    /// positions are reset before the marker moves.
    /// </summary>
    private void ProcessOperateResult(LpmjProto.SC_SUBS_GAME_OPERATE operateMsg)
    {
        int viewID = GetViewIDFromChair(operateMsg.chair);
        mCurChair = operateMsg.chair;
        mPlayerList[viewID].ProcessOperateResult(operateMsg);
        HideAllPopingCard();
        ResetAllHandCardPos();
        UpdateCurDir();
    }

    /// <summary>
    /// During the dice animation the notify is stored for ContinueStart to apply. Notifies always
    /// go to view 0, the local seat.
    /// </summary>
    private void ProcessOperateNotify(LpmjProto.SC_SUBS_OPERATE_NOTIFY notifyMsg)
    {
        if (mIsInSliceAnimation)
        {
            mPendingNotify = notifyMsg;
            return;
        }
        mPlayerList[0].SetOperateNotify(notifyMsg);
    }

    private void ProcessRemoveDiscardMessage(LpmjProto.SC_SUBS_GAME_REMOVEDISCARD removeDiscardMsg)
    {
        // mLastDiscardUser returns to -1, meaning no current discard, before that chair's last
        // discard is removed.
        mLastDiscardUser = -1;
        int viewID = GetViewIDFromChair(removeDiscardMsg.chair);
        mPlayerList[viewID].PopDiscardCard();
    }

    private void ProcessAddDiscardMessage(LpmjProto.SC_SUBS_GAME_ADDDISCARD addDiscardMsg)
    {
        int viewID = GetViewIDFromChair(addDiscardMsg.chair);
        mLastDiscardUser = addDiscardMsg.chair;
        mPlayerList[viewID].AddDiscardCard(addDiscardMsg.card);
    }

    /// <summary>
    /// Hides every popping card, gives the turn to the receiving chair, adds the card to its seat,
    /// restarts the countdown and clears the local seat's operate options. It then lowers the
    /// remaining count by one. Int32.Parse throws if mLeftCardCount.text is not an integer.
    /// </summary>
    private void ProcessPushMessage(LpmjProto.SC_SUBS_GAME_PUSHCARD pushCardMsg)
    {
        HideAllPopingCard();
        int userChair = pushCardMsg.userChair;
        int card = pushCardMsg.card;

        mCurChair = userChair;
        UpdateCurDir();


        int viewID = GetViewIDFromChair(userChair);
        mPlayerList[viewID].DoPushCard(card);

        mCountDown.Reset();

        mPlayerList[0].SetOperateNotify(null);

        int iCount = Int32.Parse(mLeftCardCount.text);
        mLeftCardCount.text = "" + (iCount - 1);
    }

    private void ResetAllHandCardPos()
    {
        for (int i = 0; i < mPlayerList.Length; i++)
        {
            mPlayerList[i].ResetHandCardPos();
        }
    }

    private void HideAllPopingCard()
    {
        for (int i = 0; i < mPlayerList.Length; i++)
        {
            mPlayerList[i].HidePopCard();
        }
    }
    /// <summary>
    /// The popping card is kept in mPopingCard and shown at the current chair's seat.
    /// </summary>
    private void ProcessPopCardMessage(LpmjProto.SC_SUBS_GAME_POPCARD popcardMsg)
    {
        mCurChair = popcardMsg.userChair;
        UpdateCurDir();

        mPopingCard = popcardMsg.outCard;
        int viewID = GetViewIDFromChair(mCurChair);
        mPlayerList[viewID].DoPopCard(mPopingCard);
    }

    /// <summary>
    /// Restores the table from a scene message, and the turn counter is always broadcast. Outside a
    /// game, only scores are applied and mIsGameStarted is left unchanged. In a game, it restores
    /// banker, magic card, last discarder, turn, any popping card, and each player's groups, hand,
    /// discards and score. Only the local chair gets its hand card values.
    /// </summary>
    private void ProcessGameSceneMessage(LpmjProto.SC_SUBS_GAME_SCENE sceneMsg)
    {
        EventArgs_CommonUpdateScene scEvent;
        scEvent = new EventArgs_CommonUpdateScene();
        scEvent.iCurTurn = sceneMsg.curTurn;
        scEvent.iTotalGameCount = sceneMsg.totoalTurn;

        GlobalEventNotify.GetInstance().SetEvent(128, scEvent);

        if (sceneMsg.isInGame == false)
        {
            //不在游戏中
            for (int i = 0; i < sceneMsg.statusFree.scoreList.Length; i++)
            {
                int chair = sceneMsg.statusFree.scoreList[i].chair;
                int viewID = GetViewIDFromChair(chair);
                mPlayerList[viewID].UpdateScore(sceneMsg.statusFree.scoreList[i].score);
            }

            return;
        }

        mIsGameStarted = true;
        RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();


        mBankChair = sceneMsg.statusPlay.bankUser;
        mMagicCard = IndexToCard(sceneMsg.statusPlay.magicIndex);
        mLastDiscardUser = sceneMsg.statusPlay.lastDiscardUser;

        mCurChair = sceneMsg.statusPlay.curUser;
        UpdateCurDir();

        // A value of 0 means there is no popping card to show.
        if (sceneMsg.statusPlay.popCard != 0)
        {
            int viewID = GetViewIDFromChair(mCurChair);
            mPlayerList[viewID].DoPopCard(sceneMsg.statusPlay.popCard);
        }
        for (int i = 0; i < sceneMsg.statusPlay.playerInfoList.Length; i++)
        {
            int chair = sceneMsg.statusPlay.playerInfoList[i].chiar;
            int viewID = GetViewIDFromChair(chair);

            if (chair == mMasterChair)
            {
                mPlayerList[viewID].SetHandCardInfo(sceneMsg.statusPlay.playerInfoList[i].cardGroupList, 
                    sceneMsg.statusPlay.playerInfoList[i].handCardList,
                    sceneMsg.statusPlay.playerInfoList[i].handCardCount);
            }
            else
            {
                mPlayerList[viewID].SetHandCardInfo(sceneMsg.statusPlay.playerInfoList[i].cardGroupList,
                    null, 
                    sceneMsg.statusPlay.playerInfoList[i].handCardCount);
            }

            mPlayerList[viewID].SetDiscardCardList(sceneMsg.statusPlay.playerInfoList[i].discardList);
            mPlayerList[viewID].updateRoomDisplay();
            mPlayerList[viewID].UpdateScore(sceneMsg.statusPlay.playerInfoList[i].score);
        }


        // The origin card is derived only after mMagicCard is set, as in ContinueStart.
        mOriginBaoCard = CalcOrginFromBaoIndex();
        mRoomInfo.UpdateBaoDisplay();

        GlobalEventNotify.GetInstance().SetEvent(108, null);

        mCountDown.Reset();
        mPlayerList[0].SetOperateNotify(sceneMsg.statusPlay.operateInfo);
        // Here the remaining count comes straight from the server instead of being derived from
        // tail.
        mLeftCardCount.text = "" + sceneMsg.statusPlay.leftcardcnt;
        mLeftCardCount.gameObject.SetActive(true);
    }

    /// <summary>
    /// Delegates clearing to LobbyManager and resets no table fields itself.
    /// </summary>
    public override void Clear()
    {
        LobbyManager.GetInstance().Clear();
    }
}  
