/*
 * Drives one seat of the mahjong table: it keeps that seat's melded groups, hand cards, discards
 * and score, and redraws them through the hand, group and discard roots that Start binds to it.
 * The table calls in with server results such as SetHandCardInfo, DoPushCard, DoPopCard,
 * ProcessOperateResult and the discard updates, and each edits the lists before asking the roots
 * to redraw. Only the seat with mViewID 0 wires the chi, peng, gang, hu and pass buttons.
 * SetOperateNotify stores the server's offer, and the click handlers read it back to build a JSON
 * operate message sent through SendGameMessage. Chat events from a global notifier show a timed
 * text or emoji bubble for the seat whose member sent them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientProto;
using LpmjProto;

public class LpmjPlayer : MonoBehaviour {
    /// <summary>
    /// Operate codes sent to and received from the server; the nonzero ones are single bits, so
    /// ACK_GANG is 4, and ACK_EMPTY is what a pass sends.
    /// </summary>
    private const int ACK_EMPTY = 0;
    private const int ACK_CHI = 1;
    private const int ACK_PENG = 2;
    private const int ACK_GANG = 4;
    private const int ACK_HU = 8;

    /// <summary>
    /// Bits tested against operateMask in the server's offer; each operate button is enabled only
    /// when its bit is set.
    /// </summary>
    private const int OPERATE_CHI = 1;
    private const int OPERATE_PENG = 2;
    private const int OPERATE_GANG = 4;
    private const int OPERATE_HU = 8;

    /// <summary>
    /// Cleared from the hu mask in SetHuEffect before the effect sprite is picked, so this bit
    /// never decides the sprite index.
    /// </summary>
    private const int HU_MASK_QIANGGANGHU = 1024;
    /// <summary>
    /// Outer command number put on every message SendGameMessage sends; the operate code itself
    /// travels as subcmd.
    /// </summary>
    private const int CMD_GAME_MESSAGE = 11;

    [HideInInspector]
    public List<CardGroup> mCardGroupList = new List<CardGroup>();
    [HideInInspector]
    public List<int> mCardList = new List<int>();
    [HideInInspector]
    public List<int> mDiscardCardList = new List<int>();

    public int mViewID;
    public Image mHeadIcon;
    public Image mOwnIcon;
    public Image mZhuangIcon;
    public Text mScore;
    public Text mPlayerName;
    public Image mReadyFlag;
    public LpmjTable mLpmjTable;
    public LpmjHandCardRoot mHandCardRoot;
    public LpmjCardGroupRoot mCardGroupRoot;
    public LpmjDiscardRoot mDiscardRoot;
    public LpmjHandCard mPopingCard;
    public Image mHuEffect;
    public GameObject mOperateRoot;
    public GameObject mOperateLayerRoot;
    [HideInInspector]
    public LpmjCardGroup[] mOperateGroupList;
    public Button mBtPeng;
    public Button mBtGang;
    public Button mBtEat;
    public Button mBtHu;
    public Button mBtGuo;
    public Image mActionImage;
    public GameObject mChatCommonObj;
    public Text mChatContent;
    public GameObject mEmotionObj;
    public Image mEmotionImg;
  

    [HideInInspector]
    public int mChairID;
    [HideInInspector]
    public int mCardCount;
    [HideInInspector]
    public int mScoreValue;

    /// <summary>
    /// Last offer from SetOperateNotify; the click handlers and OnSelectOperateGroup read its mask
    /// and lists, so it has to be set before any operate button is used.
    /// </summary>
    private SC_SUBS_OPERATE_NOTIFY mOperateNotify;
    private AudioSource mPlayerAudioSource;
    /// <summary>
    /// Running bubble-hide coroutine, kept so a new chat message can stop it and restart the 2.5
    /// second timer.
    /// </summary>
    private Coroutine mWaitTimeCoroutine;

    void Start() {
        // Each seat plays its card, operate and hu voice clips on its own AudioSource added here.
        mPlayerAudioSource = gameObject.AddComponent<AudioSource>();
        mHandCardRoot.BindLpmjPlayer(this);
        mCardGroupRoot.BindPlayer(this);
        mDiscardRoot.BindPlayer(this);
        mPopingCard.BindPlayer(this);
        mActionImage.gameObject.SetActive(false);
        mPopingCard.gameObject.SetActive(false);
        mHuEffect.gameObject.SetActive(false);
        mChatCommonObj.SetActive(false);
        mEmotionObj.SetActive(false);
        // Only the local seat (view 0) owns operate buttons and the three choice groups; for other
        // seats mOperateGroupList stays null.
        if (mViewID == 0) {
            mBtPeng.onClick.AddListener(ProcessPengClick);
            mBtGang.onClick.AddListener(ProcessGangClick);
            mBtEat.onClick.AddListener(ProcessChiClick);
            mBtHu.onClick.AddListener(ProcessHuClick);
            mBtGuo.onClick.AddListener(ProcessGuoClick);
            mOperateRoot.SetActive(false);
            
            mOperateGroupList = new LpmjCardGroup[3];
            for (int i = 0; i < 3; ++i) {
                // Children named CardGroup0 to CardGroup2 under the choice layer each get a group
                // view plus a button that picks that option.
                GameObject operateGroup = mOperateLayerRoot.transform.FindChild("CardGroup" + i).gameObject;
                mOperateGroupList[i] = operateGroup.AddComponent<LpmjCardGroup>();
                mOperateGroupList[i].BindPlayer(this);
                var plBtn = operateGroup.transform.FindChild("Button").gameObject.GetComponent<Button>();
                // A copy of i is captured so each button passes its own index; capturing the loop
                // variable directly would hand 3 to every handler once the loop ends.
                int index = i;
                plBtn.onClick.AddListener(()=>{ OnSelectOperateGroup(index); });
            }

            mOperateLayerRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the chi, peng or gang badge for one second; any other value keeps the previous sprite
    /// but still shows and then hides the image.
    /// </summary>
    void ShowAction(int action) {
        mActionImage.gameObject.SetActive(true);
        if (action == ACK_CHI) {
            mActionImage.sprite = mLpmjTable.mChiSprite;
        } else if (action == ACK_PENG) {
            mActionImage.sprite = mLpmjTable.mPengSprite;
        } else if (action == ACK_GANG) {
            mActionImage.sprite = mLpmjTable.mGangSprite;
        }
        StartCoroutine(HideActionImage());
    }

    void OnEnable() {
        // Every seat subscribes, so each one receives all chat events and filters by sender in
        // HandleChatMsgEvent.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_CHAT_MSG, new EventNotify(HandleChatMsgEvent));
    }

    void OnDisable() {
        // Unsubscribes only when a notifier already exists, so disabling a seat never creates one.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null) {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_CHAT_MSG, new EventNotify(HandleChatMsgEvent));
        }
    }

    private void HandleChatMsgEvent(int iEventID, object args) {

        // Any bubble still showing is hidden before the new message is handled, and its WaitTime
        // coroutine is stopped below so that it cannot hide the new bubble early.
        if (mChatCommonObj != null) {
            mChatCommonObj.SetActive(false);
        }
        if (mEmotionObj != null) {
            mEmotionObj.SetActive(false);
        }

        EventArgs_ChatMsg evt = (EventArgs_ChatMsg)args;
        SC_CMD_CHAT chatMsg = evt.mChatMsg;
        if (chatMsg == null) {
            return;
        }

        // Messages from anyone other than the member sitting in this seat's chair are ignored.
        RoomMember playInfo = GetRoomMemberByChair(mChairID);
        string playerId = chatMsg.body.playerId;
        if (playInfo.id != chatMsg.body.playerId) {
            return;
        }

        chatContent content = chatMsg.body.content;

        if (content != null) {
            // content.tent is parsed as an index into the chat manager's tables: a text message
            // maps it to a localisation ID, an image message to an emoji sprite name under
            // Resources/Emoj.
            int tentInt = int.Parse(content.tent);

            switch ((enChatType)content.type) {
                case enChatType.enChatType_default:
                    break;
                case enChatType.enChatType_Text:
                    if (mChatCommonObj != null) {
                        mChatCommonObj.SetActive(true);
                    }

                    int locID = LMMonoSingleton<ChatManager>.GetInstance().GetChatCommonItem(tentInt).mLocID;
                    mChatContent.text = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)locID);
                    break;
                case enChatType.enChatType_Image:
                    if (mEmotionObj != null) {
                        mEmotionObj.SetActive(true);
                    }
                    string imageName = LMMonoSingleton<ChatManager>.GetInstance().GetChatEmojItem(tentInt).mEmojName;
                    Sprite sp = Resources.Load("Emoj/" + imageName, typeof(Sprite)) as Sprite;
                    mEmotionImg.sprite = sp;
                    break;
                case enChatType.enChatType_Voice:
                    break;
            }
        }

        // Default and voice messages show no bubble but still restart the hide timer.
        if (mWaitTimeCoroutine != null) {
            StopCoroutine(mWaitTimeCoroutine);
        }
        mWaitTimeCoroutine = StartCoroutine(WaitTime(2.5f));
    }

    IEnumerator WaitTime(float fTime) {
        yield return new WaitForSeconds(fTime);

        if (mChatCommonObj != null) {
            mChatCommonObj.SetActive(false);
        }
        if (mEmotionObj != null) {
            mEmotionObj.SetActive(false);
        }
    }

    IEnumerator HideActionImage() {
        yield return new WaitForSeconds(1.0f);
        mActionImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends the option picked from the choice layer. Chi is tested before gang, so when both bits
    /// are set the index is read as a chi option: index 1 sends chiList[3], chiList[4] and
    /// chiList[5].
    /// </summary>
    void OnSelectOperateGroup(int iIndex) {
        mOperateLayerRoot.SetActive(false);
        CS_SUBS_GAME_OPERATE csGameOperate = new CS_SUBS_GAME_OPERATE();
        if ((mOperateNotify.operateMask & OPERATE_CHI) != 0) {
            csGameOperate.operate = ACK_CHI;
            csGameOperate.chiList = new int[3] {
                mOperateNotify.chiList [iIndex * 3],
                mOperateNotify.chiList [iIndex * 3 + 1],
                mOperateNotify.chiList [iIndex * 3 + 2],
            };
            SendGameMessage((int)LpmjProto.command.eOperateCardResult, JsonUtility.ToJson(csGameOperate));
        } else if ((mOperateNotify.operateMask & OPERATE_GANG) != 0) {
            csGameOperate.operate = ACK_GANG;
            csGameOperate.gangCard = mOperateNotify.szSelfGangList [iIndex];
            SendGameMessage((int)LpmjProto.command.eOperateCardResult, JsonUtility.ToJson(csGameOperate));
        }
    }

    /// <summary>
    /// Applies a chi, peng or gang result to this seat: it builds or updates a group, takes the
    /// used cards out of mCardList, plays a voice clip chosen by the member's sex, and redraws
    /// using the server's hand count. Any other operate value returns before anything changes.
    /// </summary>
    public void ProcessOperateResult(SC_SUBS_GAME_OPERATE operateMsg) {
        string strAudioBase = "LPMJ_GIRL_";
        RoomMember roomMember = GetRoomMemberByChair(mChairID);
        if (roomMember.sex == 1) {
            strAudioBase = "LPMJ_BOY_";
        }
        bool bNeedAddCommand = true;
        CardGroup newCardGroup = new CardGroup();
        newCardGroup.groupType = operateMsg.operate;
        if (newCardGroup.groupType == ACK_CHI) {
            ShowAction(ACK_CHI);

            newCardGroup.chiCard = operateMsg.operateCard;
            newCardGroup.cardList = operateMsg.chiList;
            // Only the cards other than the claimed operateCard leave mCardList; the claimed card
            // is not taken from the hand.
            for (int i = 0; i < operateMsg.chiList.Length; ++i) {
                if (operateMsg.chiList [i] != operateMsg.operateCard) {
                    RemoveCard(operateMsg.chiList [i]);
                }
            }

            strAudioBase += "CHI";
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(mPlayerAudioSource, strAudioBase);
        } else if (newCardGroup.groupType == ACK_PENG) {
            ShowAction(ACK_PENG);

            newCardGroup.cardList = new int[] {
                operateMsg.operateCard,
                operateMsg.operateCard,
                operateMsg.operateCard,
            };
            // Two copies leave the hand; the third card of the group is the claimed one.
            RemoveCard(operateMsg.operateCard);
            RemoveCard(operateMsg.operateCard);

            strAudioBase += "PENG";
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(mPlayerAudioSource, strAudioBase);
        } else if (newCardGroup.groupType == ACK_GANG) {
            ShowAction(ACK_GANG);

            newCardGroup.isAnGang = operateMsg.isAnGang;
            newCardGroup.cardList = new int[] {
                operateMsg.operateCard,
                operateMsg.operateCard,
                operateMsg.operateCard,
                operateMsg.operateCard,
            };
            // Cards taken from the hand: 3 by default, 4 when isAnGang, and 1 when an existing
            // peng of this card is upgraded. The upgrade rewrites that peng group in place and
            // clears bNeedAddCommand, so no second group is added below.
            int iRemoveNum = 3;
            if (newCardGroup.isAnGang) {
                iRemoveNum = 4;
            } else {
                for (int i = 0; i < mCardGroupList.Count; ++i) {
                    if (mCardGroupList [i].groupType == ACK_PENG && mCardGroupList [i].cardList [0] == operateMsg.operateCard) {
                        iRemoveNum = 1;
                        mCardGroupList [i].groupType = ACK_GANG;
                        mCardGroupList [i].cardList = new int[] {
                            operateMsg.operateCard,
                            operateMsg.operateCard,
                            operateMsg.operateCard,
                            operateMsg.operateCard,
                        };
                        newCardGroup = mCardGroupList [i];
                        bNeedAddCommand = false;
                        break;
                    }
                }
            }
            for (int i = 0; i < iRemoveNum; ++i) {
                RemoveCard(operateMsg.operateCard);
            }
            strAudioBase += "GANG";
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(mPlayerAudioSource, strAudioBase);
        } else {
            return;
        }
        if (bNeedAddCommand) {
            mCardGroupList.Add(newCardGroup);
        }
        mCardGroupRoot.UpdateDisplay();
        // The count comes from the server, not from mCardList, so seats without card IDs still
        // show the right number of cards.
        mCardCount = operateMsg.leftHandCardCnt;
        mHandCardRoot.UpdateDisplay();
    }

    /// <summary>
    /// Stores the server's offer, refreshes the ting marks and shows the operate buttons. Ting
    /// marks are set only when isOwnTake; with a null offer or a zero mask the marks are still
    /// cleared and the buttons hidden.
    /// </summary>
    public void SetOperateNotify(SC_SUBS_OPERATE_NOTIFY operateNotify) {

        mOperateNotify = operateNotify;
        ClearTingFlag();
        if (mOperateNotify != null && (mOperateNotify.isOwnTake == true)) {
            if (mOperateNotify.szTingList != null && mOperateNotify.szTingList.Length > 0) {
                for (int i = 0; i < operateNotify.szTingList.Length; ++i) {
                    TingDetail tingOperateDetail = operateNotify.szTingList [i];
                    SetTingFlag(tingOperateDetail.outcard);
                }
            }
        }

        if (mOperateNotify == null || mOperateNotify.operateMask == 0) {
            mOperateRoot.SetActive(false);
            return;
        }

        mOperateRoot.SetActive(true);
        // Buttons stay visible but disabled when their bit is clear, while pass is always shown.
        mBtPeng.interactable = (mOperateNotify.operateMask & OPERATE_PENG) != 0;
        mBtGang.interactable = (mOperateNotify.operateMask & OPERATE_GANG) != 0;
        mBtEat.interactable = (mOperateNotify.operateMask & OPERATE_CHI) != 0;
        mBtHu.interactable = (mOperateNotify.operateMask & OPERATE_HU) != 0;
        mBtGuo.gameObject.SetActive(true);
    }

    private void ClearTingFlag() {
        mHandCardRoot.ClearTingFlag();
    }

    private void SetTingFlag(int cardID) {
        mHandCardRoot.SetTingFlag(cardID);
    }

    void ProcessPengClick() {
        mOperateRoot.gameObject.SetActive(false);
        CS_SUBS_GAME_OPERATE csGameOperate = new CS_SUBS_GAME_OPERATE();
        csGameOperate.operate = ACK_PENG;
        SendGameMessage((int)LpmjProto.command.eOperateCardResult, JsonUtility.ToJson(csGameOperate));
    }

    /// <summary>
    /// The operate message is serialized to JSON first and carried as a string inside the outer
    /// message, which is serialized again before sending.
    /// </summary>
    void SendGameMessage(int iSubCmd, string privateData) {
        CS_CMD_GAME_MESSAGE messageInfo = new CS_CMD_GAME_MESSAGE();
        messageInfo.cmd = CMD_GAME_MESSAGE;
        messageInfo.subcmd = iSubCmd;
        messageInfo.body = new CS_CMD_GAME_MESSAGE_body();
        messageInfo.body.privatedata = privateData;
        NetworkManager.Send(JsonUtility.ToJson(messageInfo), false);
    }

    public void HideHuEffect() {
        mHuEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks the effect sprite from the highest set bit once the 1024 bit is cleared. Example: 1028
    /// becomes 4, which shifts to 2 and then 1, giving index 2. A mask holding only 1024 becomes 0
    /// and shows index 0.
    /// </summary>
    public void SetHuEffect(int iHuMask, Sprite[] huEffectList) {
        if (iHuMask == 0) {
            mHuEffect.gameObject.SetActive(false);
            return;
        }

        iHuMask &= (~HU_MASK_QIANGGANGHU);
        mHuEffect.gameObject.SetActive(true);
        int iIndex = 0;
        while (iHuMask > 1) {
            iHuMask >>= 1;
            ++iIndex;
        }
        mHuEffect.sprite = huEffectList [iIndex];
        string strAudioName = "LPMJ_GIRL_CHI_HU";
        RoomMember roomMember = GetRoomMemberByChair(mChairID);
        if (roomMember.sex == 1) {
            strAudioName = "LPMJ_BOY_CHI_HU";
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(mPlayerAudioSource, strAudioName);
    }

    /// <summary>
    /// When isOwnTake is false the request goes out with no gangCard. On an own take, a single
    /// option is sent at once; several options open the choice layer, each drawn as isAnGang unless
    /// a peng of that card is already melded.
    /// </summary>
    void ProcessGangClick() {
        mOperateRoot.gameObject.SetActive(false);
        CS_SUBS_GAME_OPERATE csGameOperate = new CS_SUBS_GAME_OPERATE();
        csGameOperate.operate = ACK_GANG;
        if (mOperateNotify.isOwnTake == false) {
            SendGameMessage((int)LpmjProto.command.eOperateCardResult, JsonUtility.ToJson(csGameOperate));
        } else {
            if (mOperateNotify.szSelfGangList.Length == 1) {
                csGameOperate.gangCard = mOperateNotify.szSelfGangList [0];
                SendGameMessage((int)LpmjProto.command.eOperateCardResult, JsonUtility.ToJson(csGameOperate));
            } else {
                mOperateLayerRoot.SetActive(true);
                for (int i = 0; i < mOperateGroupList.Length; ++i) {
                    // Only as many choice groups as there are options are shown, up to the three
                    // built in Start.
                    mOperateGroupList [i].gameObject.SetActive(i < mOperateNotify.szSelfGangList.Length);
                    if (i >= mOperateNotify.szSelfGangList.Length) {
                        continue;
                    }
                    CardGroup gangGroup = new CardGroup();
                    gangGroup.groupType = ACK_GANG;
                    gangGroup.isAnGang = true;

                    int gangCard = mOperateNotify.szSelfGangList [i];
                    for (int j = 0; j < mCardGroupList.Count; ++j) {
                        if (mCardGroupList [j].groupType == ACK_PENG && mCardGroupList [j].cardList [0] == gangCard) {
                            gangGroup.isAnGang = false;
                            break;
                        }
                    }
                    gangGroup.cardList = new int[] {
                        gangCard,
                        gangCard,
                        gangCard,
                        gangCard,
                    };
                    mOperateGroupList [i].SetDisplay(gangGroup);
                }
            }
        }
    }

    /// <summary>
    /// chiList holds the options as consecutive triples. Exactly 3 entries sends that one option;
    /// otherwise the choice layer shows Length / 3 groups, so 6 entries show two groups and hide
    /// the third.
    /// </summary>
    void ProcessChiClick() {
        mOperateRoot.gameObject.SetActive(false);
        if (mOperateNotify.chiList.Length == 3) {
            CS_SUBS_GAME_OPERATE csGameOperate = new CS_SUBS_GAME_OPERATE();
            csGameOperate.operate = ACK_CHI;
            csGameOperate.chiList = mOperateNotify.chiList;
            SendGameMessage((int)LpmjProto.command.eOperateCardResult, JsonUtility.ToJson(csGameOperate));
        } else {
            mOperateLayerRoot.SetActive(true);
            for (int i = 0; i < mOperateGroupList.Length; ++i) {
                mOperateGroupList [i].gameObject.SetActive(i < mOperateNotify.chiList.Length / 3);
                if (i >= mOperateNotify.chiList.Length / 3) {
                    continue;
                }
                CardGroup gangGroup = new CardGroup();
                gangGroup.groupType = ACK_CHI;
                gangGroup.cardList = new int[] {
                    mOperateNotify.chiList [i * 3],
                    mOperateNotify.chiList [i * 3 + 1],
                    mOperateNotify.chiList [i * 3 + 2],
                };
                gangGroup.chiCard = mOperateNotify.operateCard;
                mOperateGroupList [i].SetDisplay(gangGroup);
            }
        }
    }

    void ProcessHuClick() {
        mOperateRoot.gameObject.SetActive(false);
        CS_SUBS_GAME_OPERATE csGameOperate = new CS_SUBS_GAME_OPERATE();
        csGameOperate.operate = ACK_HU;
        SendGameMessage((int)LpmjProto.command.eOperateCardResult, JsonUtility.ToJson(csGameOperate));
    }

    void ProcessGuoClick() {
        mOperateRoot.gameObject.SetActive(false);
        CS_SUBS_GAME_OPERATE csGameOperate = new CS_SUBS_GAME_OPERATE();
        csGameOperate.operate = ACK_EMPTY;
        SendGameMessage((int)LpmjProto.command.eOperateCardResult, JsonUtility.ToJson(csGameOperate));
    }

    public void ResetHandCardPos() {
        mHandCardRoot.ResetPos();
    }

    /// <summary>
    /// Shows the seat only when a member sits in its chair, then fills the owner mark, dealer mark,
    /// name, icon, ready flag and score.
    /// </summary>
    public void updateRoomDisplay() {
        RoomMember roomMember = GetRoomMemberByChair(mChairID);
        if (roomMember == null) {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        RoomDetail roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
        mOwnIcon.enabled = roomMember.id == roomInfo.ownerid;
        mZhuangIcon.gameObject.SetActive(mChairID == mLpmjTable.mBankChair);
        mPlayerName.text = roomMember.name;
        if (LMMonoSingleton<LobbyManager>.GetInstance().GetMemberIcon(mChairID) != null) {
            mHeadIcon.sprite = LMMonoSingleton<LobbyManager>.GetInstance().GetMemberIcon(mChairID);
        }
        // The ready flag follows bReady but is never shown for view 0 or once the game has
        // started.
        mReadyFlag.gameObject.SetActive(roomMember.bReady);
        if (mViewID == 0) {
            mReadyFlag.gameObject.SetActive(false);
        }
        if (mLpmjTable.mIsGameStarted) {
            mReadyFlag.gameObject.SetActive(false);
        } else {
            // Before the game starts, the hand, group and discard roots and the popping card are
            // all hidden.
            mHandCardRoot.gameObject.SetActive(false);
            mCardGroupRoot.gameObject.SetActive(false);
            mDiscardRoot.gameObject.SetActive(false);
            DoHidePopCard();
        }
        UpdateScore(mScoreValue);
    }

    /// <summary>
    /// Replaces all hand state from a server snapshot. Null groups leave the group list empty, hand
    /// IDs are sorted only when present, and the count is stored separately because seats can have
    /// a count without any IDs.
    /// </summary>
    public void SetHandCardInfo(CardGroup[] cardGroupList, int[] handCardList, int handCardCount) {
        mCardGroupList.Clear();
        if (cardGroupList != null) {
            mCardGroupList.AddRange(cardGroupList);
        }
        mCardList.Clear();
        if (handCardList != null && handCardList.Length > 0) {
            mCardList.AddRange(handCardList);
            mCardList.Sort(SortFun);
        }
        mCardCount = handCardCount;
        mHandCardRoot.gameObject.SetActive(true);
        mCardGroupRoot.gameObject.SetActive(true);
        mDiscardRoot.gameObject.SetActive(true);
        mHandCardRoot.UpdateDisplay();
        mCardGroupRoot.UpdateDisplay();
        mDiscardRoot.UpdateDisplay();
    }

    /// <summary>
    /// Returns the first member whose chair matches, or null when there is no room, no member list
    /// or no match.
    /// </summary>
    public ClientProto.RoomMember GetRoomMemberByChair(int iChair) {
        ClientProto.RoomDetail roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
        if (roomInfo == null) {
            return null;
        }

        if (roomInfo.memberlist == null) {
            return null;
        }

        for (int i = 0; i < roomInfo.memberlist.Length; ++i) {
            if (roomInfo.memberlist [i].chair == iChair) {
                return roomInfo.memberlist [i];
            }
        }
        return null;
    }

    public void HidePopCard() {
        // Hides the played card after half a second through a call made by method name, so
        // DoHidePopCard has to keep that name.
        Invoke("DoHidePopCard", 0.5f);
    }

    public void DoHidePopCard() {
        mPopingCard.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only view 0 records the card ID, while every seat raises the count the hand root draws from.
    /// </summary>
    public void DoPushCard(int iCard) {
        if (mViewID == 0) {
            AddCard(iCard);
        }
        ++mCardCount;
        mHandCardRoot.UpdateDisplay();
    }

    /// <summary>
    /// Removes the card (view 0 only), lowers the count, shows the card in the popping slot and
    /// plays its voice clip.
    /// </summary>
    public void DoPopCard(int iCard) {
        if (mViewID == 0) {
            RemoveCard(iCard);
        }
        --mCardCount;
        mHandCardRoot.UpdateDisplay();
        mPopingCard.gameObject.SetActive(true);
        mPopingCard.SetDisplay(iCard);
        PlayPopCardSound(iCard);
    }

    private void PlayPopCardSound(int iCard) {
        string strCardAudio = "LPMJ_GIRL_";
        RoomMember roomMember = GetRoomMemberByChair(mChairID);
        if (roomMember.sex == 1) {
            strCardAudio = "LPMJ_BOY_";
        }
        // Clip names follow the card ID range: 1 to 9, 17 to 25 and 33 to 41 give W_, S_ and T_
        // with ranks 1 to 9, so 20 gives S_4; any other ID gives F_ with 48 subtracted.
        if (iCard >= 1 && iCard <= 9) {
            strCardAudio += "W_" + iCard;
        } else if (iCard >= 17 && iCard <= 25) {
            strCardAudio += "S_" + (iCard - 16);
        } else if (iCard >= 33 && iCard <= 41) {
            strCardAudio += "T_" + (iCard - 32);
        } else {
            strCardAudio += "F_" + (iCard - 48);
        }

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(mPlayerAudioSource, strCardAudio);
    }

    /// <summary>
    /// Removes a single copy and re-sorts; a card that is not in the hand is ignored.
    /// </summary>
    void RemoveCard(int iCard) {
        int index = mCardList.IndexOf(iCard);
        if (index >= 0) {
            mCardList.RemoveAt(index);
            mCardList.Sort(SortFun);
        }
    }

    public void PopDiscardCard() {
        if (mDiscardCardList.Count == 0) {
            return;
        }
        mDiscardCardList.RemoveAt(mDiscardCardList.Count - 1);
        mDiscardRoot.UpdateDisplay();
    }

    /// <summary>
    /// The card is appended after half a second rather than at once, while SetDiscardCardList
    /// replaces the list immediately.
    /// </summary>
    public void AddDiscardCard(int iCard) {
        StartCoroutine(DelayAddDiscard(iCard));
    }

    public void SetDiscardCardList(int[] discardList) {
        mDiscardCardList.Clear();
        mDiscardCardList.AddRange(discardList);
        mDiscardRoot.UpdateDisplay();
    }

    IEnumerator DelayAddDiscard(int iCard) {
        yield return new WaitForSeconds(0.5f);
        mDiscardCardList.Add(iCard);
        mDiscardRoot.UpdateDisplay();
    }

    /// <summary>
    /// A zero card is skipped. Sorting before appending leaves the new card at the end of the hand
    /// until the next sort.
    /// </summary>
    void AddCard(int iCard) {
        if (iCard == 0) {
            return;
        }

        mCardList.Sort(SortFun);
        mCardList.Add(iCard);
    }

    /// <summary>
    /// Orders card IDs ascending, but the table's magic card is lowered by 100 so it sorts first.
    /// Example: with magic card 5, comparing 5 and 3 compares -95 with 3 and returns -1; two magic
    /// cards compare equal.
    /// </summary>
    int SortFun(int iFirst, int iSecond) {
        if (iFirst == mLpmjTable.mMagicCard) {
            iFirst -= 100;
        }
        if (iSecond == mLpmjTable.mMagicCard) {
            iSecond -= 100;
        }
        if (iFirst < iSecond) {
            return -1;
        }
        if (iFirst == iSecond) {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Stores the score so that updateRoomDisplay can show it again later.
    /// </summary>
    public void UpdateScore(int iValue) {
        mScore.gameObject.SetActive(true);
        mScoreValue = iValue;
        mScore.text = string.Empty + mScoreValue;
    }
}
