/*
 * Table-level controls and event routing for a game scene: OnEnable subscribes to eight global
 * events and wires the buttons, and OnDisable undoes both. Game messages go to the BaseTable;
 * leave, dismiss and dismiss-agree messages are split by mEventID and either clear the table and
 * move to CStateHome or update the quit panel. Buttons open the settings, quit or chat panels,
 * send a ready request, or share an invite built from the current room's game id. An offline event
 * shows or hides mObj, and the retry button changes state to CStateLogo.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using com.CalriTia.StateMachine;

public class UITableRule : MonoBehaviour
{
    /// <summary>
    /// Optional, like mReTryButton: both are null-checked when listeners are added or removed,
    /// while the other buttons must be assigned.
    /// </summary>
    [SerializeField]
    Button mBackButton;

    [SerializeField]
    Button mSettingButton;

    /// <summary>
    /// Optional panel; every use of mTableSetting, mTableQuit, mTableChat and mTableRoomInfo checks
    /// for null first.
    /// </summary>
    [SerializeField]
    UITableSetting mTableSetting;

    [SerializeField]
    Button mPlayButton;

    [SerializeField]
    Button mInviteButton;

    [SerializeField]
    Button mChatButton;

    [SerializeField]
    Button mAudioButton;

    [SerializeField]
    UITableRoomInfo mTableRoomInfo;

    [SerializeField]
    UITableQuit mTableQuit;

    [SerializeField]
    UITableChat mTableChat;

    /// <summary>
    /// Only game message forwarding checks this for null; HandleBackLobbyEvent and
    /// ProcessDismissRoom call Clear on it directly, so it must be assigned.
    /// </summary>
    [SerializeField]
    BaseTable mTable;

    [SerializeField]
    Button mReTryButton;

    /// <summary>
    /// Shown or hidden by HandleOfflineEvent, which uses it without a null check.
    /// </summary>
    [SerializeField]
    GameObject mObj;

    /// <summary>
    /// Room info is drawn once in Start, not on each enable.
    /// </summary>
    void Start ()
    {
        if (mTableRoomInfo != null)
        {
            mTableRoomInfo.SetDisplay();
        }
    }

    /// <summary>
    /// Each subscription here is matched by an unsubscription in OnDisable, so an enable and
    /// disable cycle leaves no handler registered twice.
    /// </summary>
    void OnEnable()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_GAME_READY, HandleGameReadyEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_GAME_BEGIN, HandleGameBeginEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, HandleGameMessageEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_LEAVE_ROOM_MSG, HandleLevelRoomEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_BACK_LOBBY, HandleBackLobbyEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_CLOSE_CHAT, HandleCloseChatEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_LPMJ_QUIT, HandleLpmjQuitEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_OFFLINE, HandleOfflineEvent);

        if(mBackButton != null)
        {
            mBackButton.onClick.AddListener(HandleBackEvent);
        }
				
        mSettingButton.onClick.AddListener(HandleSettingEvent);

        mPlayButton.onClick.AddListener(HandlePlayEvent);

        mInviteButton.onClick.AddListener(HandleInviteEvent);

        mChatButton.onClick.AddListener(HandleChatEvent);

        mAudioButton.onClick.AddListener(HandleAudioEvent);

        if(mReTryButton != null)
        {
            mReTryButton.onClick.AddListener(HandleBackLoginEvent);
        }
    }

    void OnDisable()
    {
        // Global events are only unsubscribed when GetInstanceWithoutCreate returns a notifier;
        // button listeners are removed either way.
        if(LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_GAME_READY, HandleGameReadyEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_GAME_BEGIN, HandleGameBeginEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, HandleGameMessageEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_LEAVE_ROOM_MSG, HandleLevelRoomEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_BACK_LOBBY, HandleBackLobbyEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_CLOSE_CHAT, HandleCloseChatEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_LPMJ_QUIT, HandleLpmjQuitEvent);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_OFFLINE, HandleOfflineEvent);
        }

        if (mBackButton != null)
        {
            mBackButton.onClick.RemoveListener(HandleBackEvent);
        }

        mSettingButton.onClick.RemoveListener(HandleSettingEvent);

        mPlayButton.onClick.RemoveListener(HandlePlayEvent);

        mInviteButton.onClick.RemoveListener(HandleInviteEvent);

        mChatButton.onClick.RemoveListener(HandleChatEvent);

        mAudioButton.onClick.RemoveListener(HandleAudioEvent);

        if(mReTryButton != null)
        {
            mReTryButton.onClick.RemoveListener(HandleBackLoginEvent);
        }
    }

    void OnDestroy()
    {
        mSettingButton = null;

        mTableSetting = null;

        mPlayButton = null;

        mInviteButton = null;

        mChatButton = null;

        mAudioButton = null;

        mTableRoomInfo = null;

        mTableQuit = null;

        mTableChat = null;

        mTable = null;

        mReTryButton = null;

        mObj = null;
    }
    
    void ProcessLevelRoom(ClientProto.SC_CMD_LEAVE_ROOM levelRoom)
    {
        // An error string means the leave failed; the player who left goes back to the lobby.
        if(levelRoom.body.error != null && levelRoom.body.error.Length > 0)
        {
            Debug.LogError(" Level Room error " + levelRoom.body.error);
            return;
        }

        int iRemain = levelRoom.body.remain;
        string strUserID = levelRoom.body.userid;

        Debug.Log("strUserID : " + strUserID + " iRemain : " + iRemain);
        // Only the local user's own leave triggers the lobby return; when other players leave,
        // their id and remain are only logged.
        if (strUserID == LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo().mUserID)
        {
            // Reuses the back-lobby handler, which ignores its event id and args, so 0 and null
            // are passed.
            HandleBackLobbyEvent(0, null);
        }
    }

    /// <summary>
    /// A true result clears the table and moves to CStateHome; a false one only closes the quit
    /// panel, leaving the player at the table.
    /// </summary>
    void ProcessDismissRoom(ClientProto.SC_CMD_ROOM_DISMISS roomDiss)
    {
        if(roomDiss.body.result)
        {
            mTable.Clear();
            CStateMachine.ChangeState("CStateHome", false);
           
        }
        else
        {
            if(mTableQuit != null)
            {
                mTableQuit.CloseQuit();
            }
        }
        
    }

    /// <summary>
    /// Hands the agree message to the quit panel with bMaster false, unlike HandleBackEvent, which
    /// opens the panel with bMaster true and no message.
    /// </summary>
    void ProcessDismissRoomAgree(ClientProto.SC_CMD_DISMISS_ROOM_AGREE roomDissAgree)
    {
        TableQuitData mData = new TableQuitData();
        mData.bMaster = false;
        mData.mRoomDissAgree = roomDissAgree;

        if(mTableQuit != null)
        {
            mTableQuit.UpdateData(mData);
        }
        
    }

    void HandleOfflineEvent(int iEventID, System.Object args)
    {
        // Unboxing needs a boxed EventArgs_Offline: null args throw NullReferenceException and any
        // other type throws InvalidCastException. bOpenComfirm is not read here.
        EventArgs_Offline mEventArgs = (EventArgs_Offline)(args);
        mObj.SetActive(mEventArgs.bOffLine);
    }

    void HandleBackLoginEvent()
    {
        CStateMachine.ChangeState("CStateLogo", false);
    }

    void HandleBackEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");
        TableQuitData mData = new TableQuitData();
        mData.bMaster = true;
        if(mTableQuit != null)
        {
            mTableQuit.SetDisplay(mData);
        }
    }

    void HandleSettingEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");
        if(mTableSetting != null)
        {
            mTableSetting.SetDisplay();
        }
    }

    void HandlePlayEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");
        // The play button is not hidden here; HandleGameReadyEvent hides it when a ready event for
        // the local user arrives.
        LMMonoSingleton<TableManager>.GetInstance().SendGameReadyReq();
    }

    void HandleInviteEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");

        // The invite comes from the current room's gameid: the table finds the sub-rule for that
        // id, which builds the title, description and url passed to ShareMessage.
        string strRoomPlay = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail().gameid;

        TableSubRule mSubRule = LMMonoSingleton<TableManager>.GetInstance().GetTable().GetTableSubRuleByGameID(strRoomPlay);

        InvalieMessage mInvilieMsg = mSubRule.MakeInviteMsg();

        LMMonoSingleton<ShopManager>.GetInstance().ShareMessage(mInvilieMsg.title, mInvilieMsg.desc, mInvilieMsg.url, true);
    }

    void HandleChatEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");

        if (mTableChat != null)
        {
            // Passing the inverse of activeSelf makes this a toggle, opening a closed panel and
            // closing an open one; HandleCloseChatEvent reuses it.
            mTableChat.SetDisplay(!mTableChat.gameObject.activeSelf);
        }
    }

    void HandleAudioEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");
    }

    void HandleGameReadyEvent(int iEventID, System.Object args)
    {
        EventArgs_GameReady mGameReady = (EventArgs_GameReady)(args);
        string strUserID = mGameReady.mUserid;

        ActorInfo mActorInfo = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();

        // Ready events for other players are ignored, so only the local user's own ready hides the
        // play button.
        if (mActorInfo.mUserID.Equals(strUserID))
        {
            if(mPlayButton != null)
            {
                mPlayButton.gameObject.SetActive(false);
            }
        }
    }

    void HandleGameBeginEvent(int iEventID, System.Object args)
    {
        // Any game begin hides the invite button; nothing in this class shows it again.
        if(mInviteButton != null)
        {
            mInviteButton.gameObject.SetActive(false);
        }
    }

    void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        // With no table assigned, the game message is dropped.
        if(mTable != null)
        {
            mTable.ProcessGameMessage((EventArgs_GameMessage)(args));
        }
    }

    void HandleLevelRoomEvent(int iEventID, System.Object args)
    {
        EventArgs_LevelRoomMsg mEventArgs = (EventArgs_LevelRoomMsg)(args);

        // Event ids other than the three handled cases have no effect.
        switch (mEventArgs.mEventID)
        {
            case GlobalEventDef.EVENT_GLOBAL_LEAVE_ROOM:
                {
                    ProcessLevelRoom(mEventArgs.mLevelRoom);
                }
                break;

            case GlobalEventDef.EVENT_GLOBAL_ROOM_DISMISS:
                {
                    ProcessDismissRoom(mEventArgs.mRoomDismiss);
                }
                break;

            case GlobalEventDef.EVENT_GLOBAL_DISMISS_ROOM_AGREE:
                {
                    ProcessDismissRoomAgree(mEventArgs.mRoomDismissAgree);
                }
                break;
        }
    }

    void HandleBackLobbyEvent(int iEventID, System.Object args)
    {
        // Clears the table before changing state; neither the event id nor args are read, which
        // lets ProcessLevelRoom call it directly.
        mTable.Clear();
        CStateMachine.ChangeState("CStateHome", false);
    }

    void HandleCloseChatEvent(int iEventID, System.Object args)
    {
        // Close-chat events go through the same toggle as the chat button, including its click
        // sound.
        HandleChatEvent();
    }

    void HandleLpmjQuitEvent(int iEventID, System.Object args)
    {
        // A quit event opens the quit panel as if the back button were pressed, with bMaster true
        // and the button sound.
        HandleBackEvent();
    }
}
