/*
 * Drives the card table view. It first arranges the seat widgets so that a list index equals a
 * server chair number, then turns server game messages into seat, result and tip updates.
 * ProcessGameMessage dispatches each message type to a Process method, and Start replays messages
 * cached on the table sub-rule once seating is done. Compare results are staged by coroutines on
 * fixed delays, ending in a round result panel, and game over fills the final panel. Seating
 * depends on the lobby room detail and the local actor, and is redone on room updates only while
 * no game is running.
 */
using UnityEngine;
using System.Collections;
using Poker13zProto;
using System.Collections.Generic;

public class Poker13CardTable : BaseTable
{
    /// <summary>
    /// Seat widgets in screen order. GetMasterPlayer treats slot 0 as the local user's seat, and
    /// the send-card handler updates only the slots after it as opponents.
    /// </summary>
    [SerializeField]
    private Poker13CardPlayer[] mPoker13CardPlayerArray;

    [SerializeField]
    private Poker13CardResult mPoker13CardResult;

    [SerializeField]
    private Poker13CardResultFinish mPoker13CardResultFinish;

    [SerializeField]
    private UITableTips mTableTips;

    /// <summary>
    /// The same seats rotated by SetChair so that index i shows the member in chair i. Most
    /// handlers search it by head data chair, while the compare coroutines index it by chair number
    /// directly.
    /// </summary>
    private List<Poker13CardPlayer> mPlayerList = new List<Poker13CardPlayer>();

    void Start()
    {
        // Seating must come first, because the show-card replay below searches mPlayerList, which
        // stays empty until SetChair fills it.
        SetChair();

        Table table = LMMonoSingleton<TableManager>.GetInstance().GetTable();
        if (table != null)
        {
            Poker13CardSubRule subRule = table.GetTableSubRule<Poker13CardSubRule>();
            if (subRule != null)
            {
                // Replays cached send, show and match messages in that order, each one only if the
                // sub-rule holds it.
                SC_CMD_SENDCARD sendCard = subRule.GetSendCard();
                if (sendCard != null)
                {
                    ProcessSendCard(sendCard);
                }

                SC_CMD_SHOWCARD showCard = subRule.GetShowCard();
                if (showCard != null)
                {
                    ProcessShowCard(showCard);
                }

                SC_CMD_MATCH_CARDS matchCard = subRule.GetMatchCard();
                if (matchCard != null)
                {
                    ProcessMatchCard(matchCard);
                }
            }
        }

        LMMonoSingleton<SoundManager>.GetInstance().PlayBG("TeenPatti_bg_music");
    }

    void OnEnable()
    {
        // Both handlers stay subscribed only while the component is enabled; OnDisable removes the
        // same pair.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_GAME_READY, HandleGameReadyEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_UPDATE_ROOMDETAILS, HandleUpdateRoomDetailsEvent);
    }

    void OnDisable()
    {
        // Unsubscribes only if the notifier still exists, and never creates one here.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_GAME_READY, HandleGameReadyEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_UPDATE_ROOMDETAILS, HandleUpdateRoomDetailsEvent);
        }
    }

    /// <summary>
    /// Drops references to the seat widgets and panels; the array must not be used after this.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < mPoker13CardPlayerArray.Length; i++)
        {
            mPoker13CardPlayerArray[i] = null;
        }
        mPoker13CardPlayerArray = null;

        mPoker13CardResult = null;
        mPoker13CardResultFinish = null;
        mTableTips = null;
    }

    /// <summary>
    /// Resets lobby state and, when a table with this sub-rule exists, the sub-rule's own state.
    /// </summary>
    public override void Clear()
    {
        LMMonoSingleton<LobbyManager>.GetInstance().Clear();

        Table table = LMMonoSingleton<TableManager>.GetInstance().GetTable();
        if (table != null)
        {
            Poker13CardSubRule subRule = table.GetTableSubRule<Poker13CardSubRule>();
            if (subRule != null)
            {
                subRule.Clear();
            }
        }
    }

    /// <summary>
    /// Finds the local user's chair by matching the actor's user id against the room member list.
    /// It returns 0 when the actor, room detail or member list is missing or no member matches,
    /// which cannot be told apart from sitting in chair 0.
    /// </summary>
    int GetMasterChair()
    {
        ActorInfo actor = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();
        if (actor == null)
        {
            return 0;
        }

        ClientProto.RoomDetail roomDetail = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
        if (roomDetail == null)
        {
            return 0;
        }

        ClientProto.RoomMember[] members = roomDetail.memberlist;
        int iChairId = 0;
        if (members == null)
        {
            return 0;
        }

        for (int i = 0; i < members.Length; i++)
        {
            ClientProto.RoomMember member = members[i];
            if (member.id.Equals(actor.mUserID))
            {
                iChairId = member.chair;
                break;
            }
        }
        return iChairId;
    }

    /// <summary>
    /// Start index for rotating a four-slot seat array so that slot 0 lands at the list index equal
    /// to the local chair. Example: chair 1 gives 3, so the list becomes slots 3,0,1,2 with slot 0
    /// at index 1. Chair 2 gives 2 (slots 2,3,0,1), and chair 0 keeps the order.
    /// </summary>
    int GetFirstChair(int iMasterChair)
    {
        return (iMasterChair == 0) ? 0 : (4 - iMasterChair);
    }

    void SetChair()
    {
        int iMasterChair = GetMasterChair();

        int firstChair = GetFirstChair(iMasterChair);

        // Rebuilt from scratch on every call, since room updates call SetChair again.
        mPlayerList.Clear();

        // Appends slots firstChair to the end, then 0 to firstChair-1, a rotation of the whole
        // array.
        for (int i = firstChair; i < mPoker13CardPlayerArray.Length; i++)
        {
            mPlayerList.Add(mPoker13CardPlayerArray[i]);
        }

        for (int i = 0; i < firstChair; i++)
        {
            mPlayerList.Add(mPoker13CardPlayerArray[i]);
        }

        ClientProto.RoomDetail roomDetail = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
        if (roomDetail == null)
        {
            return;
        }

        ClientProto.RoomMember[] roomMemberList = roomDetail.memberlist;
        // Seat i shows the member in chair i; a seat with no member hides its head and ready mark.
        for (int i = 0; i < mPlayerList.Count; i++)
        {

            // With no member list at all, the seats keep whatever they showed before.
            if (roomMemberList != null)
            {
                ClientProto.RoomMember roomMember = System.Array.Find(roomMemberList, member => member.chair == i);
                if (roomMember == null)
                {
                    mPlayerList[i].mPoker13CardPlayerHead.gameObject.SetActive(false);
                    mPlayerList[i].SetReady(false);
                    continue;
                }

                mPlayerList[i].SetHeadDisplay(roomMember, roomDetail.ownerid);
            }
        }
    }

    /// <summary>
    /// Handles a deal. When the message names the local user, the master seat drops its ready mark,
    /// shows the dealt cards and builds its hint buttons from the filter list. Deals for other
    /// users leave the master seat alone. In both cases, each opponent slot that can play drops its
    /// ready mark and switches to the matching state.
    /// </summary>
    void ProcessSendCard(SC_CMD_SENDCARD sendCard)
    {
        SC_CMD_SENDCARD_body body = sendCard.body;
        int iCharID = body.chairId;
        string userID = body.id;
        int[] cards = body.cardData;
        FilterCardMsg[] filterCardList = body.filterCardList;

        ActorInfo self = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();
        // Without a local actor nothing is updated, not even the opponents.
        if (self == null)
        {
            return;
        }

        if (self.mUserID.Equals(userID))
        {
            Poker13CardPlayerMaster master = GetMasterPlayer();
            if (master != null)
            {
                master.SetReady(false);
                master.SetDisplayCards(cards);
            }
        }

        if (self.mUserID.Equals(userID))
        {
            Poker13CardPlayerMaster master = GetMasterPlayer();
            if (master != null)
            {
                master.SetDisplayTipButton(filterCardList);
            }
        }

        // Starts at 1 to skip slot 0, the local seat, and walks the unrotated array, since order
        // does not matter here.
        for (int i = 1; i < mPoker13CardPlayerArray.Length; i++)
        {
            if (mPoker13CardPlayerArray[i].CanPlay())
            {
                mPoker13CardPlayerArray[i].SetReady(false);
                mPoker13CardPlayerArray[i].SetMatchingCard();
            }
        }
    }

    /// <summary>
    /// Applies a show-card notice for chair charID according to showType. Types 4, 1 or 2, and 5 or
    /// 6 are handled below, and any other type is only logged. A charID not below the seat count is
    /// logged as an error and ignored. Comparing charID with GetMasterChair decides whether the
    /// local seat is the one concerned.
    /// </summary>
    void ProcessShowCard(SC_CMD_SHOWCARD showCard)
    {
        int iMasterChair = GetMasterChair();
        int charID = showCard.body.iCharId;
        if (charID < mPlayerList.Count)
        {
            if (showCard.body.showType == 4) // 明牌
            {
                // The master seat switches to its open-card view only when the notice is about the
                // local user's own chair.
                for (int i = 0; i < mPlayerList.Count; i++)
                {
                    Poker13CardPlayerHeadData data = mPlayerList[i].GetData();
                    if (data != null)
                    {
                        if (data.mChair == charID && iMasterChair == charID)
                        {
                            Poker13CardPlayerMaster tmpMasterPlayer = mPlayerList[i] as Poker13CardPlayerMaster;
                            if (tmpMasterPlayer != null)
                            {
                                tmpMasterPlayer.SetMasterMingPaiCards();
                            }
                            break;
                        }
                    }
                }

                PlayerDaoList[] showCardList = showCard.body.MinPaiList;
                if (showCardList != null && showCardList.Length > 0)
                {
                    // Every occupied seat whose chair appears in MinPaiList shows its entry; seats
                    // absent from the list are left unchanged.
                    for (int i = 0; i < mPlayerList.Count; i++)
                    {
                        Poker13CardPlayerHeadData headData = mPlayerList[i].GetData();
                        if (headData != null)
                        {
                            for (int j = 0; j < showCardList.Length; j++)
                            {
                                if (headData.mChair == showCardList[j].chairId)
                                {
                                    mPlayerList[i].SetMingPaiCard(showCardList[j]);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else if (showCard.body.showType == 1 || showCard.body.showType == 2) // 单轮比牌 或通知描述
            {
                // Only the seat in chair charID changes. The master seat switches to its compare
                // view and any other seat to its finished view; a local seat that is not a master
                // type does nothing.
                for (int i = 0; i < mPlayerList.Count; i++)
                {
                    Poker13CardPlayerHeadData data = mPlayerList[i].GetData();
                    if (data != null)
                    {
                        if (data.mChair == charID)
                        {
                            if (iMasterChair == charID)
                            {
                                Poker13CardPlayerMaster tmpMasterPlayer = mPlayerList[i] as Poker13CardPlayerMaster;
                                if (tmpMasterPlayer != null)
                                {
                                    tmpMasterPlayer.SetCompareCards();
                                }
                            }
                            else
                            {
                                mPlayerList[i].SetFinsihCard();
                            }
                            break;
                        }
                    }
                }
            }
            else if (showCard.body.showType == 5 || showCard.body.showType == 6) // 同服相公结束 或 全垒打 结束
            {
                // isMinPai records whether chair charID itself is in MinPaiList; it is passed on
                // only for showType 5.
                bool isMinPai = false;
                PlayerDaoList[] showCardList = showCard.body.MinPaiList;
                if (showCardList != null && showCardList.Length > 0)
                {
                    for (int i = 0; i < showCardList.Length; i++)
                    {
                        if (showCardList[i].chairId == charID)
                        {
                            isMinPai = true;
                            break;
                        }
                    }
                }

                for (int i = 0; i < mPlayerList.Count; i++)
                {
                    Poker13CardPlayerHeadData data = mPlayerList[i].GetData();
                    // Only when the notice concerns the local user's chair does the master seat
                    // lay out selfDao's three rows. Type 6 passes true and false, while type 5
                    // passes false plus isMinPai.
                    if (data != null && data.mChair == charID && iMasterChair == charID)
                    {
                        mPlayerList[i].SetReady(false);

                        Poker13CardPlayerMaster tmpMasterPlayer = mPlayerList[i] as Poker13CardPlayerMaster;
                        if (tmpMasterPlayer != null)
                        {
                            if (showCard.body.showType == 6)
                            {
                                tmpMasterPlayer.SetRealCompareCards(showCard.body.selfDao.firstList, showCard.body.selfDao.middleList, showCard.body.selfDao.lastList, true, false);
                            }
                            else
                            {
                                tmpMasterPlayer.SetRealCompareCards(showCard.body.selfDao.firstList, showCard.body.selfDao.middleList, showCard.body.selfDao.lastList, false, isMinPai);
                            }
                        }
                        break;
                    }
                }
                
                // Then every occupied seat drops its ready mark. It shows its MinPaiList entry if
                // it has one and the matching state otherwise, so a null list sends every seat to
                // the matching state.
                for (int j = 0; j < mPlayerList.Count; j++)
                {
                    Poker13CardPlayerHeadData headData = mPlayerList[j].GetData();
                    if (headData != null)
                    {
                        mPlayerList[j].SetReady(false);

                        bool hasMatchCard = false;
                        if (showCardList != null)
                        {
                            for (int i = 0; i < showCardList.Length; i++)
                            {
                                if (headData.mChair == showCardList[i].chairId)
                                {
                                    hasMatchCard = true;
                                    mPlayerList[j].SetMingPaiCard(showCardList[i]);
                                    break;
                                }
                            }
                        }
                        if (!hasMatchCard)
                        {
                            mPlayerList[j].SetMatchingCard();
                        }
                    }
                }
            }
            else
            {
                Debug.Log("showCard.body.showType : " + showCard.body.showType +" do not need process !!!!");
            }
        }
        else
        {
            Debug.LogError("iCharId is out range!!!!");
        }
    }

    /// <summary>
    /// Plays out the comparison on one timeline measured from the message. Seats show their compare
    /// cards at once, then rows 0, 1 and 2 of each result appear at 0.8s, 1.6s and 2.4s. With no
    /// daqiangList entries and no hongbolang flags, EndCardCompare opens the result panel 1s later,
    /// at 3.4s; otherwise the effects and the result are scheduled here. A null compareSeq only
    /// logs an error.
    /// </summary>
    void ProcessCompareCard(SC_CMD_COMPARE compareCard)
    {
        PlayerCompareRes[] compareSeqArray = compareCard.body.compareSeq;
        if (compareSeqArray != null)
        {
            // 是否有打枪
            bool hasDaqiang = false;
            for (int i = 0; i < compareSeqArray.Length; i++)
            {
                PlayerCompareRes compareRes = compareSeqArray[i];
                if (compareRes.daqiangList != null)
                {
                    if (compareRes.daqiangList.Length > 0)
                    {
                        hasDaqiang = true;
                        break;
                    }
                }
            }

            // 是否有红波浪
            bool hasHongboLang = false;
            for (int i = 0; i < compareSeqArray.Length; i++)
            {
                PlayerCompareRes compareRes = compareSeqArray[i];
                if (compareRes.hongbolang)
                {
                    hasHongboLang = true;
                    break;
                }
            }

           

            // Indexes mPlayerList by chair number directly, which relies on the rotation done in
            // SetChair; chairs not below the seat count are skipped.
            for (int i = 0; i < compareSeqArray.Length; i++)
            {
                PlayerCompareRes compareRes = compareSeqArray[i];
                int iChairID = compareRes.chairId;
                if (iChairID < mPlayerList.Count)
                {
                    mPlayerList[iChairID].DisplayCompareCard(compareRes.bIsMinPai);
                }
            }

            StartCoroutine(HeadCardCompare(0.8f, compareSeqArray));

            StartCoroutine(MidCardCompare(1.6f, compareSeqArray));

            StartCoroutine(EndCardCompare(2.4f, compareSeqArray, hasDaqiang, hasHongboLang));


            // Delays count from now, because all coroutines start together. With shooting only or
            // hongbolang only, the effect plays at 3.2s and the result at 4s. With both, shooting
            // plays at 3.2s, hongbolang at 4s and the result at 4.8s. finishTime is above zero in
            // each of these three branches.
            if (hasDaqiang || hasHongboLang)
            {
                float finishTime = 0f;
                if (hasDaqiang && !hasHongboLang)
                {
                    finishTime = 4f;
                    StartCoroutine(DoShoot(3.2f, compareSeqArray));
                }
                else if (!hasDaqiang && hasHongboLang)
                {
                    finishTime = 4f;
                    StartCoroutine(DoHongBoLang(3.2f, compareSeqArray));
                }
                else if (hasDaqiang && hasHongboLang)
                {
                    finishTime = 4.8f;
                    StartCoroutine(DoShoot(3.2f, compareSeqArray));
                    StartCoroutine(DoHongBoLang(4f, compareSeqArray));
                }

                if (finishTime > 0.0f)
                {
                    StartCoroutine(ResultCompare(finishTime, compareSeqArray));
                }
            }
        }
        else
        {
            Debug.LogError("compareSeqArray is null!!!");
        }
    }

    /// <summary>
    /// After the delay, each entry with a non-empty daqiangList is processed. The seat in the
    /// entry's chair plays the shooting effect, and every seat whose chair is in that list plays
    /// the hit effect. The gun sound plays once per affected seat, so several can overlap.
    /// </summary>
    IEnumerator DoShoot(float waitTime, PlayerCompareRes[] compareSeqArray)
    {
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < compareSeqArray.Length; i++)
        {
            int iChairID = compareSeqArray[i].chairId;
            int[] daqiangArray = compareSeqArray[i].daqiangList;
            if (daqiangArray == null || daqiangArray.Length == 0)
            {
                continue;
            }

            for (int j = 0; j < mPlayerList.Count; j++)
            {
                if (mPlayerList[j] != null)
                {
                    Poker13CardPlayerHeadData headData = mPlayerList[j].GetData(); 
                    if (headData != null)
                    {
                        if (headData.mChair == iChairID)
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_GUN");
                            mPlayerList[j].DoShootEffect();
                            // Skips the target search for the shooter's own seat.
                            continue;
                        }
                        for (int k = 0; k < daqiangArray.Length; k++)
                        {
                            if (headData.mChair == daqiangArray[k])
                            {
                                LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_GUN");
                                mPlayerList[j].DoBeShootEffect();
                                break;
                            }
                        }
                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each flagged entry, the seat in that chair plays the effect and every other occupied
    /// seat plays the receiving effect, with the sound once per seat. Two flagged entries give
    /// every seat two effects.
    /// </summary>
    IEnumerator DoHongBoLang(float waitTime, PlayerCompareRes[] compareSeqArray)
    {
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < compareSeqArray.Length; i++)
        {
            int iChairID = compareSeqArray[i].chairId;
            bool hongBoLang = compareSeqArray[i].hongbolang;
            if (!hongBoLang)
            {
                continue;
            }

            for (int j = 0; j < mPlayerList.Count; j++)
            {
                if (mPlayerList[j] != null)
                {
                    Poker13CardPlayerHeadData headData = mPlayerList[j].GetData();
                    if (headData != null)
                    {
                        if (headData.mChair == iChairID)
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_HONGBOLANG");
                            mPlayerList[j].DoHongBoLangEffect();
                        }
                        else
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_HONGBOLANG");
                            mPlayerList[j].DoBeHongBoLangEffect();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows row 0 of each result (cards, score and type) on the seat indexed by chair. resList
    /// must hold at least three rows, because the later steps read rows 1 and 2.
    /// </summary>
    IEnumerator HeadCardCompare(float waitTime, PlayerCompareRes[] compareSeqArray)
    {
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < compareSeqArray.Length; i++)
        {
            int iChairID = compareSeqArray[i].chairId;
            int iCardType = compareSeqArray[i].resList[0].cardType;
            int iScore = compareSeqArray[i].resList[0].iScore;
            int[] cardMsgList = compareSeqArray[i].resList[0].cardList;
            if (iChairID < mPlayerList.Count)
            {
                mPlayerList[iChairID].DisplayCompareHeadImage(cardMsgList, iScore, iCardType);
            }
        }
    }

    /// <summary>
    /// Works like HeadCardCompare, but for row 1.
    /// </summary>
    IEnumerator MidCardCompare(float waitTime, PlayerCompareRes[] compareSeqArray)
    {
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < compareSeqArray.Length; i++)
        {
            int iChairID = compareSeqArray[i].chairId;
            int iCardType = compareSeqArray[i].resList[1].cardType;
            int iScore = compareSeqArray[i].resList[1].iScore;
            int[] cardMsgList = compareSeqArray[i].resList[1].cardList;

            if (iChairID < mPlayerList.Count)
            {
                mPlayerList[iChairID].DisplayCompareMidImage(cardMsgList, iScore, iCardType);
            }
        }
    }

    /// <summary>
    /// Shows row 2, then opens the result panel after 1s only when both flags are false, that is,
    /// when no effect coroutine will open it instead.
    /// </summary>
    IEnumerator EndCardCompare(float waitTime, PlayerCompareRes[] compareSeqArray,bool hasHongboLang,bool hasDaqiang)
    {
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < compareSeqArray.Length; i++)
        {
            int iChairID = compareSeqArray[i].chairId;
            int iCardType = compareSeqArray[i].resList[2].cardType;
            int iScore = compareSeqArray[i].resList[2].iScore;
            int[] cardMsgList = compareSeqArray[i].resList[2].cardList;
           
            if (iChairID < mPlayerList.Count)
            {
                mPlayerList[iChairID].DisplayCompareEndImage(cardMsgList, iScore, iCardType);
            }
        }

        if (!hasHongboLang && !hasDaqiang)
        {
            StartCoroutine(ResultCompare(1f, compareSeqArray));
        }
    }

    /// <summary>
    /// Builds the round result rows in compareSeq order, with names taken from the lobby by chair.
    /// bIsWin follows the local user's row, and a total above 0 wins, so a total of 0 counts as not
    /// winning. If the local chair is not in the list, bIsWin stays as a new Poker13CardResultData
    /// sets it.
    /// </summary>
    IEnumerator ResultCompare(float waitTime, PlayerCompareRes[] compareSeqArray)
    {
        yield return new WaitForSeconds(waitTime);
        Poker13CardResultData data = new Poker13CardResultData();
        int iMasterCharId = GetMasterChair();
        for (int i = 0; i < compareSeqArray.Length; i++)
        {
            Poker13CardResultItemData itmeData = new Poker13CardResultItemData();

            int iChairID = compareSeqArray[i].chairId;
            int iTotalScore = compareSeqArray[i].iTotalScore;
            if (iMasterCharId == iChairID)
            {
                data.bIsWin = (iTotalScore > 0) ? true : false;
                itmeData.mIsSelf = true;
            }
            else
            {
                itmeData.mIsSelf = false;
            }
            itmeData.mName = LMMonoSingleton<LobbyManager>.GetInstance().GetUserNameByChairID(iChairID);
            itmeData.mScore = iTotalScore;
            data.mDataList.Add(itmeData);
        }

        if (mPoker13CardResult != null)
        {
            mPoker13CardResult.SetDisplay(data);
        }
    }

    /// <summary>
    /// Returns slot 0 of the unrotated array as the master seat. It returns null if the array is
    /// empty or slot 0 is not a Poker13CardPlayerMaster.
    /// </summary>
    Poker13CardPlayerMaster GetMasterPlayer()
    {
        if (mPoker13CardPlayerArray.Length <= 0)
        {
            return null;
        }

        return mPoker13CardPlayerArray[0] as Poker13CardPlayerMaster;
    }

    /// <summary>
    /// Forwards the message's three card rows to the master seat's DoOneKeyPutCarg.
    /// </summary>
    void ProcessOneKeyPutCard(SC_CMD_ONE_KEY_BAIPAI oneKeyPutCard)
    {
        int[] firstCards = oneKeyPutCard.body.firstList;
        int[] middleCards = oneKeyPutCard.body.middleList;
        int[] lastCards = oneKeyPutCard.body.lastList;

        Poker13CardPlayerMaster masterCard = GetMasterPlayer();
        if (masterCard != null)
        {
            masterCard.DoOneKeyPutCarg(firstCards, middleCards, lastCards);
        }
    }

    /// <summary>
    /// Shows the tip when bIsDaoShui is set, and forwards the check result to the master seat
    /// either way.
    /// </summary>
    void ProcessCheckPutCard(SC_CMD_CHECK_BAIPAI checkBaiPai)
    {
        if (checkBaiPai.body.bIsDaoShui)
        {
            if (mTableTips != null)
            {
                mTableTips.SetDisplay("倒水啦！（前道<中道<尾道)");
            }
        }
        
        Poker13CardPlayerMaster masterCard = GetMasterPlayer();
        if (masterCard != null)
        {
            masterCard.DoCheckCard(checkBaiPai);
        }
    }

    /// <summary>
    /// Forwards a match-card message to the master seat; Start also calls it for a cached message.
    /// </summary>
    void ProcessMatchCard(SC_CMD_MATCH_CARDS matchCard)
    {
        Poker13CardPlayerMaster masterCard = GetMasterPlayer();
        if (masterCard != null)
        {
            masterCard.DoMatchCard(matchCard);
        }
    }

    /// <summary>
    /// Hides the round result and fills the final panel with one row per player: total score, name
    /// by chair, mLose from loseCount and mWin from winCount. Only the local user's row picks the
    /// end sound, which is a win when the total is above 0 and a loss otherwise. A null gameOver
    /// still opens the panel with an empty list.
    /// </summary>
    void ProcessGameOver(SC_CMD_GAME_OVER_body gameOver)
    {
        if (mPoker13CardResult != null)
        {
            mPoker13CardResult.gameObject.SetActive(false);
        }

        if (mPoker13CardResultFinish != null)
        {
            Poker13CardResultFinishData data = new Poker13CardResultFinishData();
            data.mDataList.Clear();
            bool bIsWin = false;
            if (gameOver != null)
            {
                PlayerGameInfo[] playerGameList = gameOver.playerGameResList;
                foreach (PlayerGameInfo playerGameInfo in playerGameList)
                {
                    int iChairID = playerGameInfo.chairId;
                    int iDrawCount = playerGameInfo.loseCount;
                    int iRoundCount = playerGameInfo.peaceCount;
                    int iScore = playerGameInfo.totalScore;
                    int iWinCount = playerGameInfo.winCount;

                    Poker13CardResultFinishItemData itemDAta = new Poker13CardResultFinishItemData();
                    itemDAta.mTotleScore = iScore;
                    itemDAta.mName = LMMonoSingleton<LobbyManager>.GetInstance().GetUserNameByChairID(iChairID);
                    itemDAta.mLose = iDrawCount;
                    itemDAta.mWin = iWinCount;
                    data.mDataList.Add(itemDAta);

                    // Looked up again for each row; the row whose chair matches plays the sound.
                    int iMasterChair = GetMasterChair();
                    if (iChairID == iMasterChair)
                    {
                        bIsWin = (iScore > 0) ? true : false;
                        if (bIsWin)
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_GAME_ENDWIN");
                        }
                        else
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_GAME_ENDLOST");
                        }
                    }

                }
            }

            mPoker13CardResultFinish.SetDisplay(data);
        }
        
    }

    /// <summary>
    /// Broadcasts the scene info as a global event, then sets each occupied seat's head score from
    /// the member with the same chair. Seats with no matching member keep their score.
    /// </summary>
    void ProcessGameSceneInfo(SC_CMD_GAME_SCENE_INFO sceneInfo)
    {
        if (sceneInfo != null)
        {
            EventArgs_UpdateSceneInfo eventArgs = new EventArgs_UpdateSceneInfo();
            eventArgs.mSceneInfo = sceneInfo;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_UPDATE_SCENE_INFO, eventArgs);

            MemberPrivate[] memberList = sceneInfo.body.memeberList;
            for (int i = 0; i < mPlayerList.Count; i++)
            {
                if (mPlayerList[i] != null && mPlayerList[i].GetData() != null)
                {
                    int iChair = mPlayerList[i].GetData().mChair;
                    for (int j = 0; j < memberList.Length; j++ )
                    {
                        if (memberList[j].iCharId == iChair)
                        {
                            mPlayerList[i].SetHeadScore(memberList[j].iScore);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes the filter list from a query reply to the master seat; a null message is ignored.
    /// </summary>
    void ProcessQueryNotice(SC_CMD_QUERY_NOTICE queryNotice)
    {
        if (queryNotice != null)
        {
            FilterCardMsg[] filterCardList = queryNotice.body.filterCardList;
            Poker13CardPlayerMaster masterPlayer = GetMasterPlayer();
            if (masterPlayer != null)
            {
                masterPlayer.QueryNoticeCallback(filterCardList);
            }
        }
    }

    /// <summary>
    /// Routes each game message by event id to its handler, with send-card and compare playing a
    /// sound first. Unlisted ids are ignored.
    /// </summary>
    public override void ProcessGameMessage(EventArgs_GameMessage gameMsg)
    {
        switch (gameMsg.mEventID)
        {
            case GlobalEventDef.EVENT_GLOBAL_SENDCARD:
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_GAME_START");
                ProcessSendCard(gameMsg.mSendCard);
                break;

            case GlobalEventDef.EVENT_GLOBAL_SHOWCARD:
                ProcessShowCard(gameMsg.mShowCard);
                break;

            case GlobalEventDef.EVENT_GLOBAL_COMPARE:
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_COMPARE_CARD");
                ProcessCompareCard(gameMsg.mComareCard);
                break;

            case GlobalEventDef.EVENT_GLOBAL_ONE_KEY_BAIPAI:
                ProcessOneKeyPutCard(gameMsg.mOneKeyBaiPai);
                break;

            case GlobalEventDef.EVENT_GLOBAL_CHECK_BAIPAI:
                ProcessCheckPutCard(gameMsg.mCheckBaiPai);
                break;

            case GlobalEventDef.EVENT_GLOBAL_MATCH_CARDS:
                ProcessMatchCard(gameMsg.mMatchCard);
                break;

            case GlobalEventDef.EVENT_GLOBAL_GAME_OVER:
                ProcessGameOver(gameMsg.mGameOver);
                break;

            case GlobalEventDef.EVENT_GLOBAL_SCENE_INFO:
                ProcessGameSceneInfo(gameMsg.mSceneInfo);
                break;

            case GlobalEventDef.EVENT_GLOBAL_QUERY_NOTICE:
                ProcessQueryNotice(gameMsg.mQueryNotice);
                break;

            case GlobalEventDef.EVENT_GLOBAL_SHOWCARD_REEOR:
                {
                    // The tip appears only when the reported chair is the local user's own.
                    int iChairID = gameMsg.mDaoshuiChairID;
                    int iMasterChair = GetMasterChair();
                    Debug.Log("EVENT_GLOBAL_SHOWCARD_REEOR = > iMasterChair : "+ iMasterChair +" iChairID : "+iChairID);
                    if (iChairID == iMasterChair)
                    {
                        if (mTableTips != null)
                        {
                            mTableTips.SetDisplay("倒水啦！（前道<中道<尾道)");
                        }
                    }
                }
                break;

            case GlobalEventDef.EVENT_GLOBAL_PUTCARD_REEOR:
                if (mTableTips != null)
                {
                    mTableTips.SetDisplay(gameMsg.mPutCardError);
                }
                break;
        }
    }

    /// <summary>
    /// Each ready event resets every seat, then marks ready the seat whose list index equals the
    /// ready user's position in the room member list. It uses array position, not the member's
    /// chair, and members beyond the seat count are never matched.
    /// </summary>
    void HandleGameReadyEvent(int iEventID, System.Object args)
    {
        EventArgs_GameReady eventArgs = (EventArgs_GameReady)args;
        System.String userid = eventArgs.mUserid;
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            mPlayerList[i].Clear();
        }

        ClientProto.RoomDetail detail = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
        ClientProto.RoomMember[] members = detail.memberlist;
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (i < members.Length)
            {
                if (members[i].id.Equals(userid))
                {
                    mPlayerList[i].SetReady(true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Re-seats players on room changes only while not in a game, so seating stays fixed during
    /// play.
    /// </summary>
    void HandleUpdateRoomDetailsEvent(int iEventID, System.Object args)
    {
        if (!LMMonoSingleton<LobbyManager>.GetInstance().IsInGame())
        {
            SetChair();
        }
    }
}
