/*
 * Drives the client view of a Teen Patti table. ProcessGameMessage parses each server game message
 * from JSON and passes it to a Process method. That method updates the seat views in mPlayerList,
 * the pot display, and the tip and result panels. UpdateRoom rebuilds mPlayerList as a rotation of
 * mPlayerArray, so a server chair number can be used directly as a list index. Chip, deal and tip
 * animations finish through callbacks, and some steps, such as starting the deal or moving the pot
 * to the winner, happen only there. Show and conclude messages are cached in fields so the reveal,
 * the conclude and the final record play in order rather than as they arrive.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeenPattiTable : BaseTable
{
    /// <summary>
    /// Seat views in scene order; only UpdateRoom and OnDestroy touch this array, and every other
    /// method reaches a seat through the rotated mPlayerList.
    /// </summary>
    [SerializeField]
    private TeenPattiPlayer[] mPlayerArray;

    [SerializeField]
    private TeenPattiResult mTeenPattiResult;

    /// <summary>
    /// Pot object; its active flag marks that the deal for the current round has started (see
    /// HandleFaMaFInishEvent), and RealGameConClude hides it again after tweening it to the winner.
    /// </summary>
    [SerializeField]
    private GameObject mTableScore;

    [SerializeField]
    private Text mTableScoreText;

    [SerializeField]
    private UITableRoomInfo mTableRoomInfo;

    [SerializeField]
    private TeenPattiSendPokerAnimation mTeenPattiSendPokerAnimation;

    [SerializeField]
    private TeenPattiTips mTeenPattiTips;

    /// <summary>
    /// Set active after each round's result tip closes and when a snapshot reports the table free;
    /// no code in this class hides it.
    /// </summary>
    [SerializeField]
    private GameObject mPlayObject;

    //当前局
    private int mCurTurn;

    //总轮数
    private int mTotalTurn;

    //游戏是否开牌
    private bool bGameShow;

    //开牌数据缓存
    private TeenPattiProto.SC_SUBS_GAME_SHOW mGameShowMsg;

    //游戏是否结束游戏
    private bool bGameConClude;

    //游戏胜利数据
    private TeenPattiProto.SC_SUBS_GAME_CONCLUDE mGameConCludeMsg;

    /// <summary>
    /// mPlayerArray rotated so that index i is the view for server chair i; the handlers index this
    /// list with chair numbers taken straight from messages.
    /// </summary>
    private List<TeenPattiPlayer> mPlayerList = new List<TeenPattiPlayer>();
    /// <summary>
    /// Local position of the pot captured in Start; RealGameConClude snaps the pot back here after
    /// tweening it to the winner.
    /// </summary>
    private Vector3 mCachePos = Vector3.zero;

    //初始化桌子
    private void Start()
    {
        // Read before any tween can move the pot, because this is the only record of the pot's
        // home position.
        mCachePos = mTableScore.transform.localPosition;
        //初始化玩家信息
        UpdateRoom();
        //检测是否为选择模式
        Table table = TableManager.GetInstance().GetTable();
        if (table != null)
        {
            TeenPattiSubRule subRule = table.GetTableSubRule<TeenPattiSubRule>();
            if (subRule != null)
            {
            }
        }

        SoundManager.GetInstance().PlayBG("TeenPatti_bg_music");
    }

    private void OnEnable()
    {
        // Event ids 102, 107 and 143 route to the ready, room-refresh and side-show handlers;
        // pairing this with OnDisable keeps the handlers from firing while the table is inactive.
        GlobalEventNotify.GetInstance().SubscribeEvent(102, HandleGameReadyEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(107, HandleUpdateRoomDetailsEvent);
        GlobalEventNotify.GetInstance().SubscribeEvent(143, HandleSideShowEvent);
    }

    private void OnDisable()
    {
        // Unsubscribes only when GetInstanceWithoutCreate returns an instance; with none there are
        // no subscriptions to remove.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(102, HandleGameReadyEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(107, HandleUpdateRoomDetailsEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(143, HandleSideShowEvent);
        }
    }

    private void OnDestroy()
    {
        // Drops the serialized references so the destroyed table no longer holds the seat views,
        // panels and animation objects.
        for (int i = 0; i < mPlayerArray.Length; i++)
        {
            mPlayerArray[i] = null;
        }
        mPlayerArray = null;

        mTeenPattiResult = null;

        mPlayerList.Clear();
        mPlayerList = null;

        mTableScore = null;
        mTableScoreText = null;

        mTableRoomInfo = null;

        mTeenPattiSendPokerAnimation = null;

        mTeenPattiTips = null;

        mPlayObject = null;
    }

    public override void Clear()
    {
    }

    /// <summary>
    /// Returns the name of the member seated at iCharID by matching member.chair. It returns null
    /// when the local actor, room detail or member list is missing, and an empty string when no
    /// member sits in that chair, so a caller that concatenates the result gets no name in either
    /// case.
    /// </summary>
    private string GetChairName(int iCharID)
    {
        string chairName = string.Empty;
        ActorInfo self = ActorManager.GetInstance().GetActorInfo();
        if (self == null)
        {
            return null;
        }

        ClientProto.RoomDetail detail = LobbyManager.GetInstance().GetRoomDetail();
        if (detail == null)
        {
            return null;
        }

        ClientProto.RoomMember[] members = detail.memberlist;
        if (members == null)
        {
            return null;
        }

        for (int i = 0; i < members.Length; i++)
        {
            ClientProto.RoomMember member = members[i];
            if (member.chair == iCharID)
            {
                chairName = member.name;
                break;
            }
        }

        return chairName;
    }

    /// <summary>
    /// Finds the local player's chair by matching member ids against the actor's user id. Every
    /// failure path returns 0, so missing room data reads the same as sitting in chair 0. Handlers
    /// call this per message instead of caching it, so it follows the latest room detail.
    /// </summary>
    private int GetMasterChair()
    {
        ActorInfo self = ActorManager.GetInstance().GetActorInfo();
        if (self == null)
        {
            return 0;
        }

        ClientProto.RoomDetail detail = LobbyManager.GetInstance().GetRoomDetail();
        if (detail == null)
        {
            return 0;
        }

        ClientProto.RoomMember[] members = detail.memberlist;
        int iMasterChair = 0;
        if (members == null)
        {
            return 0;
        }

        for (int i = 0; i < members.Length; i++)
        {
            ClientProto.RoomMember member = members[i];
            if (member.id.Equals(self.mUserID))
            {
                iMasterChair = member.chair;
                break;
            }
        }
        return iMasterChair;
    }

    /// <summary>
    /// Offset into mPlayerArray for the rotation in UpdateRoom. With five seats, master chair 2
    /// gives 5 - 2 = 3, so the list is array entries 3, 4, 0, 1, 2 and member 2, the local player,
    /// lands on array entry 0. Chair 0 gives offset 0 and the same placement.
    /// </summary>
    private int GetFirstChair(int iMasterChair)
    {
        return (iMasterChair == 0) ? 0 : (5 - iMasterChair);
    }

    //主角总是显示左下角
    private void UpdateRoom()
    {
        int iMasterChair = GetMasterChair();
        int iFirstChair = GetFirstChair(iMasterChair);

        // Rebuilt from scratch on every room refresh so the rotation follows the local player's
        // current chair.
        mPlayerList.Clear();

        // The two loops append entries from the offset to the end, then from the start up to the
        // offset, giving a rotation the same length as mPlayerArray.
        for (int i = iFirstChair; i < mPlayerArray.Length; i++)
        {
            mPlayerList.Add(mPlayerArray[i]);
        }

        for (int i = 0; i < iFirstChair; i++)
        {
            mPlayerList.Add(mPlayerArray[i]);
        }

        // The rotation is already in place when the room detail is missing; only the head setup is
        // skipped.
        ClientProto.RoomDetail detail = LobbyManager.GetInstance().GetRoomDetail();
        if (detail == null)
        {
            return;
        }

        ClientProto.RoomMember[] members = detail.memberlist;
        // Member array position i is treated as chair i here, matching how the rest of the class
        // indexes mPlayerList; seats beyond the member count get no SetHead call.
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (members != null && i < members.Length)
            {
                mPlayerList[i].SetHead(members[i], detail.ownerid);
            }
        }
    }

    //开始游戏
    private void ProcessGameStart(TeenPattiProto.SC_SUBS_GAME_START gameStartMsg)
    {
        // First pass resets every active seat for the new round: fresh cards, chaal toolbar off,
        // state Boot.
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].gameObject.activeSelf)
            {
                mPlayerList[i].IniCard();

                mPlayerList[i].SetToolBarChaal(false);

                Debug.Log(mPlayerList[i].GetState());

                mPlayerList[i].SetState(enTeenPattiState.enTeenPattiState_Boot, false);
            }
        }

        if (mTableScoreText != null)
        {
            mTableScoreText.text = gameStartMsg.totalStake.ToString();
        }

        //设置当前局数
        mCurTurn = gameStartMsg.curTurn;
        mTotalTurn = gameStartMsg.totalTurn;

        if (mTableRoomInfo != null)
        {
            mTableRoomInfo.ResetRounds(gameStartMsg.curTurn, gameStartMsg.totalTurn);
        }

        // The list index is compared with bankUser and with the master chair, which relies on list
        // index and chair number being equal.
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].gameObject.activeSelf)
            {
                //设置庄家
                if (gameStartMsg.bankUser == i)
                {
                    mPlayerList[i].SetZhuangJia(true);
                }
                else
                {
                    mPlayerList[i].SetZhuangJia(false);
                }

                // The local seat goes to state Empty with the flag true, while other seats stay
                // Boot; GetMasterChair is re-evaluated on each pass.
                int iMasterChair = GetMasterChair();
                if (iMasterChair == i)
                {
                    mPlayerList[i].SetState(enTeenPattiState.enTeenPattiState_Empty, true);
                }
                else
                {
                    mPlayerList[i].SetState(enTeenPattiState.enTeenPattiState_Boot, false);
                }

                mPlayerList[i].SetTotalTurnTime(gameStartMsg.totalTurnTime);

                // Each active seat's chip animates to the pot, and HandleFaMaFInishEvent runs once
                // per seat when its chip lands.
                mPlayerList[i].SetFaMaAnimation(gameStartMsg.stake, HandleFaMaFInishEvent);
            }
        }

        // Scores arrive keyed by chair and are written straight to mPlayerList[chair], so each
        // chair must be a valid list index.
        for (int i = 0; i < gameStartMsg.scoreList.Length; i++)
        {
            mPlayerList[gameStartMsg.scoreList[i].chair].SetScore(gameStartMsg.scoreList[i].score);
        }
    }

    /// <summary>
    /// Callback for a seat's finished chip animation. It hides the chip object, then reveals the
    /// pot and starts dealing in seat order around the dealer.
    /// </summary>
    private void HandleFaMaFInishEvent(GameObject obj)
    {
        if (obj != null)
        {
            obj.SetActive(false);
        }

        // Every seat's chip ends here: only the first to land reveals the pot and starts the deal.
        if (mTableScore == null || mTableScore.activeSelf)
        {
            return;
        }
        mTableScore.SetActive(true);

        if (mTeenPattiSendPokerAnimation != null)
        {
            Transform[] trans = new Transform[mPlayerList.Count];
            int[] iIndex = new int[mPlayerList.Count];
            // Stays 0 when no seat is marked as dealer, so dealing then starts at index 1 and ends
            // at index 0.
            int iZhuangIndex = 0;
            int iCount = 0;
            //找到庄家
            for (int i = 0; i < mPlayerList.Count; i++)
            {
                if (mPlayerList[i].IsZhuang())
                {
                    iZhuangIndex = i;
                    break;
                }
            }

            // The dealing order begins at the seat after the dealer and wraps round, so the dealer
            // is dealt last. With five active seats and the dealer at index 2, the order is 3, 4,
            // 0, 1, 2. Inactive seats are skipped, so only the first iCount slots of trans and
            // iIndex are filled and any remaining slots of trans stay null.
            if ((iZhuangIndex + 1) < mPlayerList.Count)
            {
                for (int i = iZhuangIndex + 1; i < mPlayerList.Count; i++)
                {
                    if (mPlayerList[i].gameObject.activeSelf)
                    {
                        trans[iCount] = mPlayerList[i].GetPopkerTrans();
                        iIndex[iCount] = i;
                        iCount = iCount + 1;
                    }
                }
            }

            for (int i = 0; i < (iZhuangIndex + 1); i++)
            {
                if (mPlayerList[i].gameObject.activeSelf)
                {
                    trans[iCount] = mPlayerList[i].GetPopkerTrans();
                    iIndex[iCount] = i;
                    iCount = iCount + 1;
                }
            }

            // Each seat being dealt is switched to its face-down card display before the deal
            // animation plays.
            for (int i = 0; i < iCount; i++)
            {
                mPlayerList[iIndex[i]].ProcessUnOpenPoker();
            }

            // The whole trans array, trailing null slots included, is passed; completion goes to
            // HandleSendPokerAnimationCompleteEvent.
            mTeenPattiSendPokerAnimation.PlaySendCardAnimation(trans, HandleSendPokerAnimationCompleteEvent);
        }
    }

    /// <summary>
    /// Resets and hides the deal animation object, then offers the local player the see button.
    /// </summary>
    private void HandleSendPokerAnimationCompleteEvent(GameObject obj)
    {
        if (obj != null)
        {
            TeenPattiSendPokerAnimation teenPattiSendPokerAnimation = obj.GetComponent<TeenPattiSendPokerAnimation>();
            if (teenPattiSendPokerAnimation != null)
            {
                teenPattiSendPokerAnimation.SetDefault();
            }
            obj.SetActive(false);
        }

        int iMasterChair = GetMasterChair();

        // The see button is skipped when the local seat is already Card_Seen, for example after
        // ProcessGameSee has run for it.
        if (mPlayerList[iMasterChair].GetState() != enTeenPattiState.enTeenPattiState_Card_Seen)
        {
            mPlayerList[iMasterChair].SetSeeButton(true);
        }
    }

    //处理看牌
    private void ProcessGameSee(TeenPattiProto.SC_SUBS_GAME_SEE gameSeeMsg)
    {
        int iChair = gameSeeMsg.chair;
        bool bIsMyOpTurn = gameSeeMsg.isMyOpTurn;
        int iStake = gameSeeMsg.stake;
        int[] iCardID = gameSeeMsg.szCardList;

        //先显示牌信息
        int iMasterChair = GetMasterChair();
        // Only the local player's seat gets the card faces and the chaal toolbar; other seats just
        // switch to Card_Seen with the flag false.
        if (iMasterChair == iChair)
        {
            mPlayerList[iChair].SetOpenCardList(iCardID);
            mPlayerList[iChair].SetSeeButton(false);
            mPlayerList[iChair].SetState(enTeenPattiState.enTeenPattiState_Card_Seen, true);
            mPlayerList[iChair].SetToolBarChaal(true);
        }
        else
        {
            mPlayerList[iChair].SetState(enTeenPattiState.enTeenPattiState_Card_Seen, false);
        }

        // When the local toolbar is open, its contents are rebuilt with this message's stake and a
        // button type picked by the rule below.
        if (mPlayerList[iMasterChair].ToolBarShow())
        {
            //如果玩家人数是两个，显示show
            TeenPattiToolBarData data = new TeenPattiToolBarData();
            data.bShow = true;

            //获取场上玩家数
            int iNum = GetPlayerCount();
            //获取自己是否已经明牌
            bool check = IsSelfMingPai();

            bool check1 = IsSelfUpMingPai();

            // The same button rule is used by every toolbar update in this class. Exactly two
            // unpacked seats give Show. Three or more give SideShow only when the local player has
            // seen (IsSelfMingPai) and the nearest earlier unpacked seat has also seen
            // (IsSelfUpMingPai). Anything else gives Empty; for example, four unpacked seats with
            // the previous seat still blind give Empty.
            if (iNum == 2)
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Show;
            }
            else if (iNum >= 3 && check && check1)
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_SideShow;
            }
            else
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Empty;
            }

            data.iValue = iStake;
            mPlayerList[iMasterChair].ShowToolBar(data);
        }
    }

    //处理弃牌
    private void ProcessGamePack(TeenPattiProto.SC_SUBS_GAME_PACK gamePackMsg)
    {
        // Marks the chair as packed in the view, removes its see button and stops its turn
        // animation.
        int iChair = gamePackMsg.chair;

        mPlayerList[iChair].SetSeeButton(false);

        mPlayerList[iChair].Pack(false);

        mPlayerList[iChair].DisableTurnAnimation();

        // The toolbar type is still computed with the shared rule, but bShow is false and the data
        // goes to the packing chair, so that seat's toolbar is hidden.
        TeenPattiToolBarData data = new TeenPattiToolBarData();
        data.bShow = false;

        //获取场上玩家数
        int iNum = GetPlayerCount();
        //获取自己是否已经明牌
        bool check = IsSelfMingPai();

        bool check1 = IsSelfUpMingPai();

        if (iNum == 2)
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Show;
        }
        else if (iNum >= 3 && check && check1)
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_SideShow;
        }
        else
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Empty;
        }

        mPlayerList[iChair].ShowToolBar(data);
    }

    //处理跟注
    private void ProcessGameFllow(TeenPattiProto.SC_SUBS_GAME_FLLOW gameFollowMsg)
    {
        int iChair = gameFollowMsg.chair;
        int iStake = gameFollowMsg.stake;
        // Pot total to show once the chip lands; the pot text is replaced with it, not added to.
        int iTotoalStake = gameFollowMsg.totoalStake;

        mPlayerList[iChair].DisableTurnAnimation();

        //判断自己
        int iMasterChair = GetMasterChair();
        // Both branches animate the same chip and pot update; the local branch also hides its own
        // toolbar.
        if (iMasterChair == iChair)
        {
            mPlayerList[iChair].SetFaMaAnimation(iStake, delegate (GameObject obj)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }

                // Runs in the chip's completion callback, so the pot figure changes only after the
                // chip reaches it.
                mTableScoreText.text = iTotoalStake.ToString();
            });

            TeenPattiToolBarData data = new TeenPattiToolBarData();
            data.bShow = false;

            //获取场上玩家数
            int iNum = GetPlayerCount();
            //获取自己是否已经明牌
            bool check = IsSelfMingPai();

            bool check1 = IsSelfUpMingPai();

            if (iNum == 2)
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Show;
            }
            else if (iNum >= 3 && check && check1)
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_SideShow;
            }
            else
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Empty;
            }

            data.iValue = iStake;
            mPlayerList[iMasterChair].ShowToolBar(data);
        }
        else
        {
            mPlayerList[iChair].SetFaMaAnimation(iStake, delegate (GameObject obj)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }

                mTableScoreText.text = iTotoalStake.ToString();
            });
        }
    }

    //处理SS
    private void ProcessGameSideShow(TeenPattiProto.SC_SUBS_GAME_SIDESHOW_REQUEST gameSideShowMsg)
    {
        int iRecvChair = gameSideShowMsg.recvChair;
        int iReqChair = gameSideShowMsg.reqchair;
        int iStake = gameSideShowMsg.stake;

        //判断自己
        int iMasterChair = GetMasterChair();
        // Only the receiving player gets the accept prompt; the code below updates the requesting
        // seat in every case.
        if (iMasterChair == iRecvChair)
        {
            mPlayerList[iMasterChair].ShowSideShow(true);
            mPlayerList[iMasterChair].SetState(enTeenPattiState.enTeenPattiState_Side_Show, true);
        }

        TeenPattiToolBarData data = new TeenPattiToolBarData();
        data.bShow = false;

        //获取场上玩家数
        int iNum = GetPlayerCount();
        //获取自己是否已经明牌
        bool check = IsSelfMingPai();

        bool check1 = IsSelfUpMingPai();

        if (iNum == 2)
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Show;
        }
        else if (iNum >= 3 && check && check1)
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_SideShow;
        }
        else
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Empty;
        }

        data.iValue = iStake;
        // The requester's toolbar is hidden and the seat is put into Side_Show with the flag
        // false.
        mPlayerList[iReqChair].ShowToolBar(data);

        mPlayerList[iReqChair].SetState(enTeenPattiState.enTeenPattiState_Side_Show, false);

        mPlayerList[iReqChair].SetFaMaAnimation(iStake, delegate (GameObject obj)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
            // Adds the side-show stake to the number already shown, so the pot text must hold a
            // plain integer here, as the other handlers write it; int.Parse throws otherwise. For
            // example, text "120" and a stake of 20 give "140".
            int iValue = int.Parse(mTableScoreText.text);
            mTableScoreText.text = (iValue + iStake).ToString();
        });
    }

    /// <summary>
    /// Settles a side show between the chairs in playerList. When it is accepted, the loser packs
    /// and the winner stays Card_Seen; when it is declined, both go back to Card_Seen.
    /// </summary>
    private void ProcessGameSideShowConfirm(TeenPattiProto.SC_CS_SUBS_GAME_SIDESHOW_CONFIRM gameSideShowConfirmMsg)
    {
        bool bIsAccept = gameSideShowConfirmMsg.isAccept;
        TeenPattiProto.PlayerCardInfo[] playerList = gameSideShowConfirmMsg.playerList;
        int iWinChair = gameSideShowConfirmMsg.winChair;

        int iMasterChair = GetMasterChair();

        if (bIsAccept)
        {
            // The local player won, so their prompt and timer are cleared and a three-second win
            // tip is shown.
            if (iMasterChair == iWinChair)
            {
                mPlayerList[iWinChair].DisableTurnAnimation();

                if (mPlayerList[iWinChair].IsSideShow())
                {
                    mPlayerList[iWinChair].ShowSideShow(false);
                }
                mPlayerList[iWinChair].SetState(enTeenPattiState.enTeenPattiState_Card_Seen, true);

                mTeenPattiTips.SetDisplay("You have won this round!", 3f).OnComplete(delegate ()
                {
                    mTeenPattiTips.gameObject.SetActive(false);
                });
            }
            else
            {
                // The losing chair is taken as the first entry in playerList that is not the
                // winner; it stays 0 when every entry is the winner.
                int iSourceChair = 0;
                for (int i = 0; i < playerList.Length; i++)
                {
                    if (iWinChair != playerList[i].chair)
                    {
                        iSourceChair = playerList[i].chair;
                        break;
                    }
                }
                // Walks the active seats clearing prompts and timers, and stops at the first
                // active seat other than the winner after showing the loss tip once; the
                // participants are handled again by the playerList loop below.
                for (int i = 0; i < mPlayerList.Count; i++)
                {
                    if (mPlayerList[i].gameObject.activeSelf)
                    {
                        mPlayerList[i].DisableTurnAnimation();

                        if (mPlayerList[i].IsSideShow())
                        {
                            mPlayerList[i].ShowSideShow(false);
                        }

                        if (iWinChair != i)
                        {
                            mTeenPattiTips.SetDisplay(GetChairName(iSourceChair) + " have lose this round!", 3f).OnComplete(delegate ()
                            {
                                mTeenPattiTips.gameObject.SetActive(false);
                            });
                            break;
                        }
                    }
                }
            }

            // Applies the outcome to every side-show participant; the Card_Seen flag is true only
            // for the local player's seat.
            for (int i = 0; i < playerList.Length; i++)
            {
                mPlayerList[playerList[i].chair].DisableTurnAnimation();

                if (mPlayerList[playerList[i].chair].IsSideShow())
                {
                    mPlayerList[playerList[i].chair].ShowSideShow(false);
                }

                if (iWinChair != playerList[i].chair)
                {
                    mPlayerList[playerList[i].chair].Pack(false);
                }
                else
                {
                    mPlayerList[playerList[i].chair].SetState(enTeenPattiState.enTeenPattiState_Card_Seen, (iMasterChair == playerList[i].chair) ? true : false);
                }
            }
        }
        else
        {
            //显示牌
            for (int i = 0; i < playerList.Length; i++)
            {
                mPlayerList[playerList[i].chair].DisableTurnAnimation();

                if (mPlayerList[playerList[i].chair].IsSideShow())
                {
                    mPlayerList[playerList[i].chair].ShowSideShow(false);
                }
                mPlayerList[playerList[i].chair].SetState(enTeenPattiState.enTeenPattiState_Card_Seen, (iMasterChair == playerList[i].chair) ? true : false);
            }
        }
    }

    //处理Show
    private void ProcessGameShow(TeenPattiProto.SC_SUBS_GAME_SHOW gameShowMsg)
    {
        // Only caches the show; ProcessGameConClude plays it when the conclude arrives, so the
        // reveal and the conclude run in order.
        bGameShow = true;
        mGameShowMsg = gameShowMsg;
    }

    /// <summary>
    /// Plays a cached show and then its conclude. The show stake chip animates first and the
    /// conclude follows, while every listed player's cards are revealed right away.
    /// </summary>
    private void RealGameShow(TeenPattiProto.SC_SUBS_GAME_SHOW gameShowMsg, TeenPattiProto.SC_SUBS_GAME_CONCLUDE gameConCludeMsg)
    {
        int iWinChair = gameShowMsg.winChair;
        int iShowChair = gameShowMsg.showChair;
        int iShowStake = gameShowMsg.showStake;
        TeenPattiProto.PlayerCardInfo[] playerList = gameShowMsg.playerList;

        // An out-of-range chair is only logged; execution continues and the indexing below still
        // uses it.
        if (iShowChair >= mPlayerList.Count || iShowChair < 0)
        {
            Debug.Log("iShowChair is error !!");
        }

        // With a positive stake the conclude waits for the chip to land; with zero or less it runs
        // at once. Neither path passes a record, so a record that follows is shown straight away
        // by ProcessGameRecord.
        if (iShowStake > 0)
        {
            mPlayerList[iShowChair].SetFaMaAnimation(iShowStake, delegate (GameObject obj)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }

                RealGameConClude(gameConCludeMsg, null);
            });
        }
        else
        {
            RealGameConClude(gameConCludeMsg, null);
        }

        // Hides the show chair's toolbar; the type is still computed with the shared rule.
        TeenPattiToolBarData data = new TeenPattiToolBarData();
        data.bShow = false;

        //获取场上玩家数
        int iNum = GetPlayerCount();
        //获取自己是否已经明牌
        bool check = IsSelfMingPai();

        bool check1 = IsSelfUpMingPai();

        if (iNum == 2)
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Show;
        }
        else if (iNum >= 3 && check && check1)
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_SideShow;
        }
        else
        {
            data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Empty;
        }

        data.iValue = iShowStake;
        mPlayerList[iShowChair].ShowToolBar(data);

        // Null entries in playerList are skipped.
        for (int i = 0; i < playerList.Length; i++)
        {
            TeenPattiProto.PlayerCardInfo playInfo = playerList[i];
            if (playInfo != null)
            {
                mPlayerList[playInfo.chair].SetOpenCardList(playInfo.szCardList);
            }
        }
    }

    /// <summary>
    /// Orders the end of a round. A pending show is played first and carries this conclude with it.
    /// Otherwise the conclude runs at once while mCurTurn is below mTotalTurn; on the last turn it
    /// is cached until ProcessGameRecord arrives, so the final results panel opens only after the
    /// win tip closes. For example, turn 4 of 5 runs at once and turn 5 of 5 is deferred.
    /// </summary>
    private void ProcessGameConClude(TeenPattiProto.SC_SUBS_GAME_CONCLUDE gameConCludeMsg)
    {
        if (bGameShow)
        {
            bGameShow = false;
            RealGameShow(mGameShowMsg, gameConCludeMsg);
        }
        else
        {
            if (mCurTurn < mTotalTurn)
            {
                RealGameConClude(gameConCludeMsg);
            }
            else
            {
                //游戏真正结束 不马上处理
                bGameConClude = true;
                mGameConCludeMsg = gameConCludeMsg;
            }
        }
    }

    /// <summary>
    /// Shows the end of a round. It stops seat timers and see buttons, plays the win or loss sound,
    /// flies the pot to the winner and updates scores. It then shows a six-second tip and, when
    /// gameRecordMsg is given, the results panel after it.
    /// </summary>
    private void RealGameConClude(TeenPattiProto.SC_SUBS_GAME_CONCLUDE gameConCludeMsg, TeenPattiProto.SC_SUBS_GAME_RECORD gameRecordMsg = null)
    {
        int iWinChair = gameConCludeMsg.winchair;
        int iWinScore = gameConCludeMsg.winScore;
        TeenPattiProto.ScoreInfo[] scoreList = gameConCludeMsg.scoreList;
        TeenPattiProto.enTPCardType iWinType = (TeenPattiProto.enTPCardType)gameConCludeMsg.winType;

        // Only active seats are reset.
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].gameObject.activeSelf)
            {
                mPlayerList[i].SetSeeButton(false);
                mPlayerList[i].DisableTurnAnimation();
            }
        }

        int iMasterChair = GetMasterChair();
        if (iMasterChair == iWinChair)
        {
            SoundManager.GetInstance().PlaySound("TeenPatti_game_win");
        }
        else
        {
            SoundManager.GetInstance().PlaySound("TeenPatti_game_lost");
        }

        mPlayerList[iWinChair].PlayWinPaticle();
        Image ttt = mTableScore.GetComponent<Image>();
        if (ttt != null)
        {
            // The pot tweens to the winner's head over two seconds. Only when the tween finishes
            // is the pot moved back to mCachePos, hidden and the scores applied, so new scores
            // appear after the pot arrives. If the pot has no Image, none of this runs.
            ttt.rectTransform.DOMove(mPlayerList[iWinChair].GetHeadTrans().position, 2f).OnComplete(delegate ()
            {
                mTableScore.transform.localPosition = mCachePos;
                mTableScore.SetActive(false);

                for (int i = 0; i < scoreList.Length; i++)
                {
                    mPlayerList[scoreList[i].chair].SetScore(scoreList[i].score);
                }
            });
        }
        
        // The record is opened only from the tip's completion callback, so without mTeenPattiTips
        // a passed record is not shown and mPlayObject is not activated.
        if (mTeenPattiTips != null)
        {
            if (iWinChair == iMasterChair)
            {
                mTeenPattiTips.SetDisplay("[" + GetCardType(iWinType) + "] You have won this round!", 6f).OnComplete(delegate ()
                {
                    mTeenPattiTips.gameObject.SetActive(false);
                    mPlayObject.SetActive(true);

                    if (gameRecordMsg != null)
                    {
                        RealGameRecord(gameRecordMsg);
                    }
                });
            }
            else
            {
                mTeenPattiTips.SetDisplay("[" + GetCardType(iWinType) + "] " + mPlayerList[iWinChair].GetName() + " have won the round!", 6f).OnComplete(delegate ()
                {
                    mTeenPattiTips.gameObject.SetActive(false);
                    mPlayObject.SetActive(true);

                    if (gameRecordMsg != null)
                    {
                        RealGameRecord(gameRecordMsg);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Rebuilds the table from a full state snapshot: the round counters, the local player's score,
    /// and then either the in-play state (dealer, pot, toolbar, timer, scores) or the free state
    /// (scores and the play object).
    /// </summary>
    private void ProcessGameScene(TeenPattiProto.SC_SUBS_GAME_SCENE gameSceneMsg)
    {
        int iCurTurn = gameSceneMsg.curTurn;
        int iTotoalTurn = gameSceneMsg.totoalTurn;
        bool bIsInGame = gameSceneMsg.isInGame;
        int iSelfScore = gameSceneMsg.selfScore;
        TeenPattiProto.GameSceneStatusFree statusFree = gameSceneMsg.statusFree;
        TeenPattiProto.GameSceneStatusPlay statusPlay = gameSceneMsg.statusPlay;

        // The round counters set here feed the last-turn check in ProcessGameConClude.
        mCurTurn = iCurTurn;
        mTotalTurn = iTotoalTurn;
        if (mTableRoomInfo != null)
        {
            mTableRoomInfo.ResetRounds(iCurTurn, iTotoalTurn);
        }

        int masterChair = GetMasterChair();
        mPlayerList[masterChair].SetScore(iSelfScore);

        if (bIsInGame)
        {
            //显示庄家
            for (int i = 0; i < mPlayerList.Count; i++)
            {
                // The dealer is matched by list index, that is by chair; only the first matching
                // active seat is marked, and no other seat's marker is cleared.
                if (mPlayerList[i].gameObject.activeSelf && i == statusPlay.bankUser)
                {
                    mPlayerList[i].SetZhuangJia(true);
                    break;
                }
            }

            if (mTableScoreText != null)
            {
                mTableScoreText.text = statusPlay.totalStake.ToString();
            }
            mTableScore.SetActive(true);

            int iStake = statusPlay.curStake;
            int iCurUser = statusPlay.curUser;

            // The toolbar is opened only when it is the local player's turn, using the shared
            // button rule with the current stake.
            if (masterChair == iCurUser)
            {
                //如果玩家人数是两个，显示show
                TeenPattiToolBarData data = new TeenPattiToolBarData();
                data.bShow = true;

                //获取场上玩家数
                int iNum = GetPlayerCount();
                //获取自己是否已经明牌
                bool check = IsSelfMingPai();

                bool check1 = IsSelfUpMingPai();

                if (iNum == 2)
                {
                    data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Show;
                }
                else if (iNum >= 3 && check && check1)
                {
                    data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_SideShow;
                }
                else
                {
                    data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Empty;
                }

                data.iValue = iStake;

                mPlayerList[iCurUser].ShowToolBar(data);
            }

            // The countdown is restored from leftTime only when isPassedWait is set; otherwise the
            // current seat gets no timer here.
            if (statusPlay.isPassedWait)
            {
                mPlayerList[iCurUser].SetTotalTurnTime(statusPlay.totalTurnTime);
                mPlayerList[iCurUser].SetHeadTimeCutdown(statusPlay.leftTime);
            }

            for (int i = 0; i < statusPlay.scoreList.Length; i++)
            {
                mPlayerList[statusPlay.scoreList[i].chair].SetScore(statusPlay.scoreList[i].score);
            }
        }
        else
        {
            for (int i = 0; i < statusFree.scoreList.Length; i++)
            {
                mPlayerList[statusFree.scoreList[i].chair].SetScore(statusFree.scoreList[i].score);
            }
            mPlayObject.SetActive(true);
        }
    }

    /// <summary>
    /// If a last-turn conclude is waiting, it runs now with this record attached so the results
    /// panel follows the win tip; otherwise the record is shown immediately.
    /// </summary>
    private void ProcessGameRecord(TeenPattiProto.SC_SUBS_GAME_RECORD gameRecordMsg)
    {
        if (bGameConClude)
        {
            bGameConClude = false;
            RealGameConClude(mGameConCludeMsg, gameRecordMsg);
        }
        else
        {
            RealGameRecord(gameRecordMsg);
        }
    }

    /// <summary>
    /// Plays an end sound from the local player's record, then fills the results panel. A score
    /// above 0 plays the win sound, 0 or less plays the loss sound, and no matching record plays
    /// neither. Nothing happens when mTeenPattiResult is missing.
    /// </summary>
    private void RealGameRecord(TeenPattiProto.SC_SUBS_GAME_RECORD gameRecordMsg)
    {
        TeenPattiProto.PlayerGameRecord[] recordList = gameRecordMsg.szRecordList;
        if (mTeenPattiResult != null)
        {
            int iMasteeChair = GetMasterChair();
            for (int i = 0; i < recordList.Length; i++)
            {
                TeenPattiProto.PlayerGameRecord record = recordList[i];
                if (record.chair == iMasteeChair)
                {
                    if (record.score > 0)
                    {
                        SoundManager.GetInstance().PlaySound("TeenPatti_game_endwin");
                    }
                    else
                    {
                        SoundManager.GetInstance().PlaySound("TeenPatti_game_endlose");
                    }
                    break;
                }
            }

            mTeenPattiResult.SetDisplay(recordList);
        }
    }

    /// <summary>
    /// Counts active seats that have not packed; the toolbar rule uses the count to choose between
    /// Show (exactly 2) and SideShow (3 or more).
    /// </summary>
    private int GetPlayerCount()
    {
        int count = 0;
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].gameObject.activeSelf && mPlayerList[i].GetState() != enTeenPattiState.enTeenPattiState_Packed)
            {
                count++;
            }
        }
        return count;
    }

    //判断自己是否明牌
    private bool IsSelfMingPai()
    {
        // True only when the local seat is Card_Seen and its see button is hidden; a Card_Seen
        // seat that still shows the button counts as not seen.
        int iMasterChair = GetMasterChair();
        if (mPlayerList[iMasterChair].GetState() == enTeenPattiState.enTeenPattiState_Card_Seen)
        {
            if (!mPlayerList[iMasterChair].IsSeeVisable())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Finds the nearest earlier seat before iM that has not packed and reports whether it is
    /// Card_Seen. The seat before index 0, or before any index at or past the active count, is the
    /// last active index. With four active seats, iM 0 checks seat 3, and if seat 3 has packed, the
    /// recursion checks seat 2. A seat in any state other than Card_Seen gives false.
    /// </summary>
    private bool IsUpMingPai(int iM)
    {
        int iPre = 0;
        int count = 0;

        // The wrap-around uses the number of active seats, not the list length, so it relies on
        // the active seats occupying the lowest indexes.
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].gameObject.activeSelf)
            {
                count++;
            }
        }

        if (iM < count && iM > 0)
        {
            iPre = iM - 1;
        }
        else
        {
            iPre = count - 1;
        }

        if (mPlayerList[iPre].GetState() == enTeenPattiState.enTeenPattiState_Packed)
        {
            return IsUpMingPai(iPre);
        }
        else
        {
            if (mPlayerList[iPre].GetState() == enTeenPattiState.enTeenPattiState_Card_Seen)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Applies IsUpMingPai to the local player's chair.
    /// </summary>
    private bool IsSelfUpMingPai()
    {
        int iMasterChair = GetMasterChair();
        return IsUpMingPai(iMasterChair);
    }

    //处理转轮
    private void ProcessGameTurnNotify(TeenPattiProto.SC_SUBS_GAME_TURNNOTIFY gameTurnNotifyMsg)
    {
        // Moves the turn to iChair. It runs an optional forced reveal, closes open side-show
        // prompts, shows the toolbar and plays the turn sound on the local turn, and starts the
        // countdown.
        int iChair = gameTurnNotifyMsg.chair;
        int iTime = gameTurnNotifyMsg.time;
        int iStake = gameTurnNotifyMsg.stake;

        // A forced see is replayed as a built SEE message through ProcessGameSee, so the cards are
        // revealed before the toolbar is built below; the card list is copied element by element
        // into a new array.
        if (gameTurnNotifyMsg.forceSee)
        {
            //先显示牌面
            TeenPattiProto.SC_SUBS_GAME_SEE tGame = new TeenPattiProto.SC_SUBS_GAME_SEE();
            tGame.chair = iChair;
            tGame.szCardList = new int[gameTurnNotifyMsg.cardList.Length];
            for (int i = 0; i < tGame.szCardList.Length; i++)
            {
                tGame.szCardList[i] = gameTurnNotifyMsg.cardList[i];
            }
            tGame.isMyOpTurn = true;
            tGame.stake = iStake;
            ProcessGameSee(tGame);
        }

        //将玩家的开牌隐藏
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            // Any seat still showing a side-show prompt is returned to Card_Seen with the flag
            // true and has the prompt closed, as HandleSideShowEvent does.
            if (mPlayerList[i].gameObject.activeSelf)
            {
                if (mPlayerList[i].IsSideShow())
                {
                    mPlayerList[i].SetState(enTeenPattiState.enTeenPattiState_Card_Seen, true);
                    mPlayerList[i].ShowSideShow(false);
                }
            }
        }

        //判断自己
        int iMasterChair = GetMasterChair();
        if (iMasterChair == iChair)
        {
            //显示工具栏
            TeenPattiToolBarData data = new TeenPattiToolBarData();
            data.bShow = true;

            //获取场上玩家数
            int iNum = GetPlayerCount();
            //获取自己是否已经明牌
            bool check = IsSelfMingPai();

            bool check1 = IsSelfUpMingPai();

            if (iNum == 2)
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Show;
            }
            else if (iNum >= 3 && check && check1)
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_SideShow;
            }
            else
            {
                data.eType = enTeenPattiToolBarType.enTeenPattiToolBarType_Empty;
            }

            data.iValue = iStake;
            mPlayerList[iChair].ShowToolBar(data);

            //播放声音
            SoundManager.GetInstance().PlaySound("TeenPatti_game_turn");
        }
        // Every turn notice starts the countdown on the acting seat, including on other players'
        // turns.
        mPlayerList[iChair].SetHeadTimeCutdown(iTime);
    }

    //通知增加或者减少代注
    private void ProcessGameChangeStake(TeenPattiProto.SC_SUBS_GAME_CHANGESTAKE gameChangeStakeMsg)
    {
        //判断自己
        int iMasterChair = GetMasterChair();
        // Stake changes are passed only to the local seat's view.
        mPlayerList[iMasterChair].ProcessAddSub(gameChangeStakeMsg);
    }

    //解析牌的类型
    private string GetCardType(TeenPattiProto.enTPCardType iWinType)
    {
        // Any value not listed leaves the empty string, so the round tips then begin with "[] ".
        string strType = string.Empty;
        switch (iWinType)
        {
            case TeenPattiProto.enTPCardType.enTPCardType_DanZhang:
                strType = "High Card";
                break;
            case TeenPattiProto.enTPCardType.enTPCardType_DuiZi:
                strType = "Pair";
                break;
            case TeenPattiProto.enTPCardType.enTPCardType_TongHua:
                strType = "Color";
                break;
            case TeenPattiProto.enTPCardType.enTPCardType_ShunZi:
                strType = "Sequence";
                break;
            case TeenPattiProto.enTPCardType.enTPCardType_TongHuaShun:
                strType = "Pure sequence";
                break;
            case TeenPattiProto.enTPCardType.enTPCardType_BaoZi:
                strType = "Trail or Set";
                break;
        }

        return strType;
    }

    /// <summary>
    /// Entry point for game messages. The outer message is parsed first, then its body.privatedata
    /// JSON is read into the type matching mEventID and passed to the matching handler. Event ids
    /// not listed are ignored, though the outer parse still runs.
    /// </summary>
    public override void ProcessGameMessage(EventArgs_GameMessage gameMsg)
    {
        JsonMessage reqMsg = gameMsg.message;
        // Parsed before the switch for every event, so each case reads privatedata from the same
        // body.
        ClientProto.SC_CMD_GAME_MESSAGE scMsg = reqMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        switch (gameMsg.mEventID)
        {
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_START://处理游戏开始
                TeenPattiProto.SC_SUBS_GAME_START gameStart = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_START>(scMsg.body.privatedata);
                ProcessGameStart(gameStart);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SEE://有玩家看牌
                TeenPattiProto.SC_SUBS_GAME_SEE gameSee = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_SEE>(scMsg.body.privatedata);
                ProcessGameSee(gameSee);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_PACK://弃牌
                TeenPattiProto.SC_SUBS_GAME_PACK gamePack = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_PACK>(scMsg.body.privatedata);
                ProcessGamePack(gamePack);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_FLLOW://跟注
                TeenPattiProto.SC_SUBS_GAME_FLLOW gameFllow = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_FLLOW>(scMsg.body.privatedata);
                ProcessGameFllow(gameFllow);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SIDESHOW_REQUEST://SS申请
                TeenPattiProto.SC_SUBS_GAME_SIDESHOW_REQUEST gameSideShowRequest = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_SIDESHOW_REQUEST>(scMsg.body.privatedata);
                ProcessGameSideShow(gameSideShowRequest);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SHOW://展示
                TeenPattiProto.SC_SUBS_GAME_SHOW gameShow = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_SHOW>(scMsg.body.privatedata);
                ProcessGameShow(gameShow);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SCENE://初始化游戏
                TeenPattiProto.SC_SUBS_GAME_SCENE gameScene = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_SCENE>(scMsg.body.privatedata);
                ProcessGameScene(gameScene);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_RECORD://游戏记录
                TeenPattiProto.SC_SUBS_GAME_RECORD gameRecord = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_RECORD>(scMsg.body.privatedata);
                ProcessGameRecord(gameRecord);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_TURNNOTIFY:
                TeenPattiProto.SC_SUBS_GAME_TURNNOTIFY gameTurnNotify = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_TURNNOTIFY>(scMsg.body.privatedata);
                ProcessGameTurnNotify(gameTurnNotify);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_CHANGESTAKE:
                TeenPattiProto.SC_SUBS_GAME_CHANGESTAKE gameChangeStake = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_CHANGESTAKE>(scMsg.body.privatedata);
                ProcessGameChangeStake(gameChangeStake);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_CONCLUDE:
                TeenPattiProto.SC_SUBS_GAME_CONCLUDE gameConClude = JsonUtility.FromJson<TeenPattiProto.SC_SUBS_GAME_CONCLUDE>(scMsg.body.privatedata);
                ProcessGameConClude(gameConClude);
                break;
            case GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SIDESHOW_CONFIRM:
                TeenPattiProto.SC_CS_SUBS_GAME_SIDESHOW_CONFIRM gameSideShowConfirm = JsonUtility.FromJson<TeenPattiProto.SC_CS_SUBS_GAME_SIDESHOW_CONFIRM>(scMsg.body.privatedata);
                ProcessGameSideShowConfirm(gameSideShowConfirm);
                break;
        }
    }

    //服务端返回玩家ready
    private void HandleGameReadyEvent(int iEventID, object args)
    {
        // Requires args to be EventArgs_GameReady, and requires the room detail and member list to
        // be present.
        EventArgs_GameReady readyArgs = (EventArgs_GameReady)args;
        string strUserID = readyArgs.mUserid;
        ClientProto.RoomDetail detail = LobbyManager.GetInstance().GetRoomDetail();
        ClientProto.RoomMember[] members = detail.memberlist;
        //筛选出对应的位置上显示相应的对象
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            // Member array position is used as the chair, as in UpdateRoom; the first seat whose
            // member id matches is set to Ready.
            if (i < members.Length && members[i].id.Equals(strUserID))
            {
                mPlayerList[i].SetState(enTeenPattiState.enTeenPattiState_Ready, false);
                break;
            }
        }
    }

    //刷新成员列表
    private void HandleUpdateRoomDetailsEvent(int iEventID, object args)
    {
        // Rebuilds the seat rotation and heads from the latest room detail.
        UpdateRoom();
    }

    /// <summary>
    /// Closes every open side-show prompt on active seats and returns those seats to Card_Seen.
    /// </summary>
    private void HandleSideShowEvent(int iEventID, object args)
    {
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].gameObject.activeSelf)
            {
                if (mPlayerList[i].IsSideShow())
                {
                    mPlayerList[i].SetState(enTeenPattiState.enTeenPattiState_Card_Seen, true);
                    mPlayerList[i].ShowSideShow(false);
                }
            }
        }
    }
}
