/*
 * Holds the setup choices for one card game's room and shows what the room costs in room cards.
 * The choices are round count, player count, who pays, the MingPai rule, and whether a horse card
 * is used and which one. On Create it sends the request with these choices. SetDisplay asks
 * LobbyManager for the game's config list. The reply arrives through EVENT_GLOBAL_QUERY_GAMECONFIG
 * and is cached in mConfigList, and only then can UpdateRoomCard price the current choices. Each
 * toggle handler changes one field and reprices when the price depends on it, while the horse card
 * is picked on a separate canvas and comes back through EVENT_GLOBAL_SELECT_MA_CARD. All listeners
 * exist only while this object is enabled.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILobby13ZConfig : UILobbyCreateRoomConfig
{
#pragma warning disable 649
    [SerializeField]
    GameObject      mMaCardCanvas;
    [SerializeField]
    Button          mCreateButton;
    [SerializeField]
    Button          mMaCardButton;
    [SerializeField]
    Toggle          mToggle10Button;
    [SerializeField]
    Toggle          mToggle20Button;
    [SerializeField]
    Toggle          mToggle30Button;
    [SerializeField]
    Toggle          mToggleMingPaiButton;
    [SerializeField]
    Toggle          mToggleYesButton;
    [SerializeField]
    Toggle          mToggleNoButton;
    [SerializeField]
    Image           mMaImage;
    [SerializeField]
    Toggle          mToggle2;
    [SerializeField]
    Toggle          mToggle3;
    [SerializeField]
    Toggle          mToggle4;
    [SerializeField]
    Toggle          mToggleAAButton;
    [SerializeField]
    Toggle          mToggleRoomOwnerButton;
    [SerializeField]
    Text            mRoomCard;
#pragma warning restore 649
    /// <summary>
    /// Round count, set to 10, 20 or 30 by the three round toggles; pricing needs a config entry
    /// whose gamecount equals it.
    /// </summary>
    int             mGameCount = 10;
    /// <summary>
    /// 0 means a horse card is used (Yes toggle) and 1 means it is not (No toggle);
    /// HandleCreateRoomEvent turns 0 into bHasHorse true.
    /// </summary>
    int             mGameMa = 0;
    /// <summary>
    /// Sent as bIsMingPai; starts true and follows the MingPai toggle.
    /// </summary>
    bool            mGameRule = true;
    /// <summary>
    /// 0 is set by the room-owner toggle and 1 by the AA toggle; it is cast to ClientProto.PayWay
    /// on create, and 0 also multiplies the displayed cost by the player count.
    /// </summary>
    int             mGamePayType = 0;
    int             mPlayerCnt = 4;
    /// <summary>
    /// Server-side card value sent as horseCardId; it keeps this starting value until a card is
    /// picked in HandleFireClickEvent.
    /// </summary>
    int             mMaCardID = 405;
    /// <summary>
    /// Stays null until a successful query reply for this game arrives; while null, each SetDisplay
    /// sends the query again.
    /// </summary>
    List<ClientProto.GameConfigInfo> mConfigList = null;

    void Start ()
    {
    }

    void OnDestroy()
    {
        mMaCardCanvas = null;
        mCreateButton = null;
        mMaCardButton = null;
        mToggle10Button = null;
        mToggle20Button  = null;
        mToggle30Button = null;
        mToggleMingPaiButton = null;
        mToggleYesButton = null;
        mToggleNoButton = null;
        mMaImage = null;
        mToggle2 = null;
        mToggle3 = null;
        mToggle4 = null;
        mToggleAAButton = null;
        mToggleRoomOwnerButton = null;
        mRoomCard = null;
        mConfigList = null;
    }

    void OnEnable()
    {
        // Both global events are subscribed only while enabled, so a config reply that arrives
        // while this panel is inactive is not seen.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_SELECT_MA_CARD,
            HandleFireClickEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_QUERY_GAMECONFIG,
            HandleQueryGameConfigEvent);
        mCreateButton.onClick.AddListener(HandleCreateRoomEvent);
        mMaCardButton.onClick.AddListener(HandleMaCardEvent);
        mToggle10Button.onValueChanged.AddListener(OnVal10Changed);
        mToggle20Button.onValueChanged.AddListener(OnVal11Changed);
        mToggle30Button.onValueChanged.AddListener(OnVal12Changed);
        mToggleMingPaiButton.onValueChanged.AddListener(OnValMingPaiChanged);
        mToggleYesButton.onValueChanged.AddListener(OnValYesChanged);
        mToggleNoButton.onValueChanged.AddListener(OnValNoChanged);
        mToggle2.onValueChanged.AddListener(OnVal2Changed);
        mToggle3.onValueChanged.AddListener(OnVal3Changed);
        mToggle4.onValueChanged.AddListener(OnVal4Changed);
        mToggleAAButton.onValueChanged.AddListener(OnValAAChanged);
        mToggleRoomOwnerButton.onValueChanged.AddListener(OnValRoomOwnerChanged);
    }

    void OnDisable()
    {
        // Unsubscribing goes through GetInstanceWithoutCreate and is skipped when that returns
        // null, instead of calling GetInstance as the subscribe side does.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(
                (int)GlobalEventDef.EVENT_GLOBAL_SELECT_MA_CARD, HandleFireClickEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(
                (int)GlobalEventDef.EVENT_GLOBAL_QUERY_GAMECONFIG, HandleQueryGameConfigEvent);
        }
        mCreateButton.onClick.RemoveListener(HandleCreateRoomEvent);
        mMaCardButton.onClick.RemoveListener(HandleMaCardEvent);
        mToggle10Button.onValueChanged.RemoveListener(OnVal10Changed);
        mToggle20Button.onValueChanged.RemoveListener(OnVal11Changed);
        mToggle30Button.onValueChanged.RemoveListener(OnVal12Changed);
        mToggleMingPaiButton.onValueChanged.RemoveListener(OnValMingPaiChanged);
        mToggleYesButton.onValueChanged.RemoveListener(OnValYesChanged);
        mToggleNoButton.onValueChanged.RemoveListener(OnValNoChanged);
        mToggle2.onValueChanged.RemoveListener(OnVal2Changed);
        mToggle3.onValueChanged.RemoveListener(OnVal3Changed);
        mToggle4.onValueChanged.RemoveListener(OnVal4Changed);
        mToggleAAButton.onValueChanged.RemoveListener(OnValAAChanged);
        mToggleRoomOwnerButton.onValueChanged.RemoveListener(OnValRoomOwnerChanged);
    }

    public override  void Clear()
    {

    }

    public override void SetDisplay(string strGameID)
    {
        // Does the same work as the base SetDisplay without calling it: records the game ID and
        // activates this object.
        mGameID = strGameID;
        // Once a reply has been cached, showing the panel again reuses it and sends no new query.
        if (mConfigList == null)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryGameConfig(strGameID,
                ClientProto.enGameMode.enComsumeMode_Card);
        }

        // Before any reply this does nothing, so the cost label keeps its previous text until
        // UpdateData runs.
        UpdateRoomCard();

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Takes the cost of the first entry whose gamecount matches mGameCount. When the room owner
    /// pays (mGamePayType 0) it multiplies that cost by mPlayerCnt: a cost of 2 with 4 players
    /// shows "X8", and under AA it shows "X2". With no match the cost stays 0, an error is logged
    /// and "X0" is shown.
    /// </summary>
    void UpdateRoomCard()
    {
        if (mRoomCard != null && mConfigList != null)
        {
            int cost = 0;
            for (int i = 0; i < mConfigList.Count; ++i)
            {
                if (mGameCount == mConfigList[i].gamecount)
                {
                    cost = mConfigList[i].cost;
                    break;
                }
            }

            if (cost > 0)
            {
                if (mGamePayType == 0)
                {
                    cost = mPlayerCnt*cost;
                }
            }
            else
            {
                Debug.LogError("Server Data is wrong !!!");
            }

            mRoomCard.text = "X" + cost;
        }
    }

    void UpdateData(ClientProto.SC_CMD_QUERY_GAMECONFIG_body body)
    {
        // A fresh list replaces any earlier one, so the latest reply wins; the price is then
        // recomputed for the current choices.
        mConfigList = new List<ClientProto.GameConfigInfo>();
        ClientProto.GameConfigInfo[] infoList = body.configList;
        for (int i = 0; i < infoList.Length; ++i)
        {
            mConfigList.Add(infoList[i]);
        }

        UpdateRoomCard();
    }

//------------------点击事件--------------------
    void HandleFireClickEvent(int iEventID, System.Object args)
    {
        // The picker canvas is hidden first. The chosen card is then stored as its server value.
        EventArgs_MaCard stEventArgs = (EventArgs_MaCard)args;
        if (mMaCardCanvas != null)
            mMaCardCanvas.gameObject.SetActive(false);

        PokerCard     pokerCard = stEventArgs.mPokerCard;
        mMaCardID = PokerCardConfig.GetPokerServerData(pokerCard.mPokerCard, pokerCard.mPokerCard_Num);
        if (mMaImage != null)
        {
            // If no sprite is found the old image stays, even though mMaCardID has already
            // changed.
            Sprite  cardSprite = PokerCardConfig.GetSprite(pokerCard.mPokerCard, pokerCard.mPokerCard_Num);
            if (cardSprite != null)
            {
                mMaImage.sprite = cardSprite;
            }
        }
    }

    void HandleQueryGameConfigEvent(int iEventID, System.Object args)
    {
        EventArgs_QueryGameConfig stEventArgs = (EventArgs_QueryGameConfig)args;

        ClientProto.SC_CMD_QUERY_GAMECONFIG_body body = stEventArgs.mQueryGameConfigRes.body;
        // Replies for another game or with result false are ignored, leaving any cached list
        // untouched.
        if (body != null && body.gameid == mGameID && body.result)
        {
            UpdateData(body);
        }
    }

    void HandleCreateRoomEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

        string                     strGameID = mGameID;
        int                        iGameCount = mGameCount;
        // The game mode is always card consumption here, matching the mode used for the config
        // query in SetDisplay.
        ClientProto.enGameMode     payMode = ClientProto.enGameMode.enComsumeMode_Card;
        int                        iMaxUserCount = mPlayerCnt;
        ClientProto.PayWay         payWay = (ClientProto.PayWay) mGamePayType;
        Poker13zProto.PrivateRule  ctInfo =new Poker13zProto.PrivateRule();
        ctInfo.bIsMingPai = mGameRule;
        // mGameMa 0 (Yes) becomes true, and 1 (No) becomes false.
        ctInfo.bHasHorse = (mGameMa == 0) ? true : false;
        ctInfo.horseCardId = mMaCardID;
        // The rule is sent as a JSON string of PrivateRule's serializable fields, alongside the
        // plain request arguments.
        string                      extData = JsonUtility.ToJson(ctInfo);
        LMMonoSingleton<LobbyManager>.GetInstance().SendCreateRoomReq(strGameID, payMode,
            iGameCount, iMaxUserCount, payWay,extData);
    
    }

    void HandleMaCardEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (mMaCardCanvas != null)
            mMaCardCanvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fires when the toggle turns on or off but only sets the count when on, so turning it off
    /// keeps whatever the newly selected toggle set; repricing either way is harmless.
    /// </summary>
    void OnVal10Changed(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mGameCount = 10;

        UpdateRoomCard();
    }

    void OnVal11Changed(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mGameCount = 20;

        UpdateRoomCard();
    }

    void OnVal12Changed(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mGameCount = 30;

        UpdateRoomCard();
    }


    /// <summary>
    /// Does not reprice, because the cost depends only on round count, pay type and player count.
    /// </summary>
    void OnValMingPaiChanged(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        mGameRule = check;
    }

    /// <summary>
    /// Yes and No only record the horse flag; the card itself is chosen through HandleMaCardEvent.
    /// </summary>
    void OnValYesChanged(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mGameMa = 0;
    }

    void OnValNoChanged(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mGameMa = 1;
    }

    /// <summary>
    /// With AA the displayed cost is the per-entry cost, not multiplied by players.
    /// </summary>
    void OnValAAChanged(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mGamePayType = 1;

        UpdateRoomCard();
    }

    void OnValRoomOwnerChanged(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mGamePayType = 0;

        UpdateRoomCard();
    }

    /// <summary>
    /// The player count changes the price only while the room owner pays; it is also sent as the
    /// room's maximum user count.
    /// </summary>
    void OnVal2Changed(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mPlayerCnt = 2;

        UpdateRoomCard();
    }

    void OnVal3Changed(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mPlayerCnt = 3;

        UpdateRoomCard();
    }

    void OnVal4Changed(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mPlayerCnt = 4;

        UpdateRoomCard();
    }


}
