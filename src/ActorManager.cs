/*
 * Keeps the signed-in player's account state and drives the login flow over the network layer.
 * Init registers one handler per server command with NetworkManager, and OnDestroy removes the
 * same pairs. Each Send method fills a request object, serializes it with JsonUtility and hands
 * the text to NetworkManager.Send. A successful register reply triggers a login with the
 * credentials kept from the request. A successful login reply creates or refills the ActorInfo and
 * switches the state machine to "CStateHome". The list, room and asset-change handlers log and
 * drop their message when no login reply has yet created that ActorInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorManager : LMMonoSingleton<ActorManager> {

    /// <summary>
    /// Null until the first successful login reply creates it. Later logins overwrite its fields in
    /// place instead of replacing the object.
    /// </summary>
    private ActorInfo mActorInfo = null;

    /// <summary>
    /// Holds the credentials between SendRegisterReq and the register reply, so HandRegisterEvent
    /// can log in with them without asking again.
    /// </summary>
    private string mRegisterUsername = null;
    private string mRegisterPassword = null;

    /// <summary>
    /// Last room notification body. It is only stored when an actor exists, so it stays null before
    /// login.
    /// </summary>
    ClientProto.SC_CMD_NOTIFY_CURROOM_body mCurRoomBody = null;

    private Dictionary<string, LMGame.RuleNameItem> mRuleNameItemDic = new Dictionary<string, LMGame.RuleNameItem>();

    /// <summary>
    /// Must run before any reply arrives, because replies for commands with no registered handler
    /// never reach this class.
    /// </summary>
    public void Init() {
        AddListerner();
    }

    void OnDestroy() {
        RemoveListerner();
    }

    /// <summary>
    /// Nine command-to-handler pairs. RemoveListerner has to detach exactly the same pairs, so that
    /// a destroyed singleton no longer receives callbacks.
    /// </summary>
    void AddListerner() {
        NetworkManager.AddListerner(ClientProto.command.CMD_REGISTER, HandRegisterEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_LOGIN, HandLoginEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_GAMELIST, HandGameListEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_SERVERLIST, HandServerListEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_NOTIFY_CURROOM, HandNotifyCurRoomEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_ASSET_CHG, HandAssetChangeEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMERECORD, HandGameRecordEvent);

        NetworkManager.AddListerner(ClientProto.command.CMD_REFRESH_ASSET, HandRefreshAssetEvent);

        NetworkManager.AddListerner(ClientProto.command.CMD_PHONE_AUTH, HandPhoneAuthEvent);
    }

    void RemoveListerner() {
        NetworkManager.RemoveListerner(ClientProto.command.CMD_REGISTER, HandRegisterEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_LOGIN, HandLoginEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_GAMELIST, HandGameListEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_SERVERLIST, HandServerListEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_NOTIFY_CURROOM, HandNotifyCurRoomEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_ASSET_CHG, HandAssetChangeEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_GAMERECORD, HandGameRecordEvent);

        NetworkManager.RemoveListerner(ClientProto.command.CMD_REFRESH_ASSET, HandRefreshAssetEvent);

        NetworkManager.RemoveListerner(ClientProto.command.CMD_PHONE_AUTH, HandPhoneAuthEvent);
    }

    /// <summary>
    /// Returns null until a login reply has succeeded.
    /// </summary>
    public ActorInfo GetActorInfo() {
        return mActorInfo;
    }

    public ClientProto.SC_CMD_NOTIFY_CURROOM_body GetNotifyCurRoomBody() {
        return mCurRoomBody;
    }

    /// <summary>
    /// Persists only the username. "_password" is overwritten with an empty string, so the plain
    /// password travels in the request body but is not stored here. The register and phone-auth
    /// handlers also call this method.
    /// </summary>
    public void SendLoginReq(string username, string password) {
        PlayerPrefs.SetString("_username", username);
        PlayerPrefs.SetString("_password", string.Empty);

        ClientProto.CS_CMD_LOGIN loginReq = new ClientProto.CS_CMD_LOGIN();
        loginReq.cmd = (int)ClientProto.command.CMD_LOGIN;
        loginReq.body = new ClientProto.CS_CMD_LOGIN_body();
        loginReq.body.account = username;
        loginReq.body.password = password;
        string jsonLoginReq = JsonUtility.ToJson(loginReq);
        NetworkManager.Send(jsonLoginReq);
    }

    /// <summary>
    /// Account and password are sent empty. The identity travels in openid and accesstoken, and
    /// channel is set to the Facebook value.
    /// </summary>
    public void SendFacebookLoginReq(string strUserID, string strAccessToken) {
        ClientProto.CS_CMD_LOGIN loginReq = new ClientProto.CS_CMD_LOGIN();
        loginReq.cmd = (int)ClientProto.command.CMD_LOGIN;
        loginReq.body = new ClientProto.CS_CMD_LOGIN_body();
        loginReq.body.account = string.Empty;
        loginReq.body.password = string.Empty;
        loginReq.body.openid = strUserID;
        loginReq.body.accesstoken = strAccessToken;
        loginReq.body.channel = (int)ClientProto.enLoginChanel.enLoginChanel_Facebook;
        string jsonLogin = JsonUtility.ToJson(loginReq);
        NetworkManager.Send(jsonLogin);
    }

    /// <summary>
    /// Same request shape as the Facebook login, but channel is not assigned, so it carries
    /// whatever default value the body type has.
    /// </summary>
    public void SendWeChatLoginReq(string strOpenID, string strAccessToken) {
        ClientProto.CS_CMD_LOGIN loginReq = new ClientProto.CS_CMD_LOGIN();
        loginReq.cmd = (int)ClientProto.command.CMD_LOGIN;
        loginReq.body = new ClientProto.CS_CMD_LOGIN_body();
        loginReq.body.account = string.Empty;
        loginReq.body.password = string.Empty;
        loginReq.body.openid = strOpenID;
        loginReq.body.accesstoken = strAccessToken;
        string jsonLogin = JsonUtility.ToJson(loginReq);
        NetworkManager.Send(jsonLogin);
    }

    /// <summary>
    /// The credentials are remembered before sending, so the register reply handler can log in with
    /// them.
    /// </summary>
    public void SendRegisterReq(string username, string password) {
        mRegisterUsername = username;
        mRegisterPassword = password;
        ClientProto.CS_CMD_REGISTER registerReq = new ClientProto.CS_CMD_REGISTER();
        registerReq.cmd = (int)ClientProto.command.CMD_REGISTER;
        registerReq.body = new ClientProto.CS_CMD_REGISTER_body();
        registerReq.body.account = username;
        registerReq.body.password = password;
        string jsonRegisterReq = JsonUtility.ToJson(registerReq);
        NetworkManager.Send(jsonRegisterReq);
    }

    public void SendQueryGameRecordReq(string strGameID) {
        ClientProto.CS_CMD_QUERY_GAMERECORD queryGameRecordReq = new ClientProto.CS_CMD_QUERY_GAMERECORD();
        queryGameRecordReq.cmd = (int)ClientProto.command.CMD_QUERY_GAMERECORD;
        queryGameRecordReq.body = new ClientProto.CS_CMD_QUERY_GAMERECORD_body();
        // int.Parse turns "1001" into 1001. A non-numeric id such as "12a" throws FormatException
        // before anything is sent.
        queryGameRecordReq.body.gameid = int.Parse(strGameID);
        string jsonRecordReq = JsonUtility.ToJson(queryGameRecordReq);
        NetworkManager.Send(jsonRecordReq);
    }

    /// <summary>
    /// On success, logs in with the account named in the reply and the password stored under
    /// "_ACCOUNT_PASSWORD_". If no password is stored there, an empty string is sent. A null parse
    /// result is dropped without a log.
    /// </summary>
    private void HandPhoneAuthEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            ClientProto.SC_CMD_PHONE_AUTH res = jsonMsg.Parse<ClientProto.SC_CMD_PHONE_AUTH>();
            if (null != res) {
                if (res.body.result) {
                    string strPassword = PlayerPrefs.GetString("_ACCOUNT_PASSWORD_", string.Empty);
                    SendLoginReq(res.body.account, strPassword);
                } else {
                    Debug.LogError("手机Auth失败!!!!");
                }
            }
        }
    }

    /// <summary>
    /// Overwrites the card count and VIP time with absolute values, unlike HandAssetChangeEvent,
    /// which adds a delta. It then raises event 130 with no arguments.
    /// </summary>
    void HandRefreshAssetEvent(JsonMessage jsonMsg) {
        if (null == jsonMsg) {
            return;
        }
        ClientProto.SC_CMD_REFRESH_ASSET refreshAssetRes = jsonMsg.Parse<ClientProto.SC_CMD_REFRESH_ASSET>();
        mActorInfo.mCard = refreshAssetRes.body.roomcard;
        mActorInfo.mVipTime = refreshAssetRes.body.viptime;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(130, null);
    }

    void HandRegisterEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            ClientProto.SC_CMD_REGISTER registerRes = jsonMsg.Parse<ClientProto.SC_CMD_REGISTER>();
            // On success the stored registration credentials are replayed into SendLoginReq. On
            // failure no login is attempted.
            if (registerRes.body.result) {
                PlayerPrefs.SetString("_username", mRegisterUsername);
                PlayerPrefs.SetString("_password", string.Empty);
                SendLoginReq(mRegisterUsername, mRegisterPassword);
            } else {
                Debug.LogError("Register Account Failed !!!");
            }
        } else {
            Debug.LogError("Register JsonMessage New Failed !!!");
        }
    }

    void HandLoginEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            // Deserializes strMsg directly with JsonUtility instead of going through jsonMsg.Parse
            // as the other handlers do.
            ClientProto.SC_CMD_LOGIN loginRes = JsonUtility.FromJson<ClientProto.SC_CMD_LOGIN>(jsonMsg.strMsg);
            if (loginRes.body.result) {
                ClientProto.AccountBaseInfo accountInfo = loginRes.body.data;
                if (null == mActorInfo) {
                    mActorInfo = new ActorInfo();
                }
                // The account name fills both mUserName and mDisplayName.
                mActorInfo.mUserName = accountInfo.name;
                mActorInfo.mUserID = accountInfo.id;
                mActorInfo.mDisplayName = accountInfo.name;
                mActorInfo.mIcon = accountInfo.icon;
                mActorInfo.mCard = accountInfo.card;
                mActorInfo.mVipTime = accountInfo.vipTime;

                // The screen change happens only after mActorInfo is filled, so the home state can
                // read the account data as soon as it is entered.
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
            } else {
                Debug.LogError("Login Account Failed !!! Error Msg : " + loginRes.body.errmsg);
            }
        } else {
            Debug.LogError("Login JsonMessage New Failed !!!");
        }
    }

    void HandGameListEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            ClientProto.SC_CMD_GAMELIST gameListRes = JsonUtility.FromJson<ClientProto.SC_CMD_GAMELIST>(jsonMsg.strMsg);
            if (null != mActorInfo) {
                ClientProto.GameDefineInfo[] gameDefineInfoArray = gameListRes.body.gamelist;
                if (null != gameDefineInfoArray) {
                    // An empty array clears the list. A null array keeps the previous list and
                    // logs an error.
                    mActorInfo.mGameList.Clear();
                    for (int i = 0; i < gameDefineInfoArray.Length; ++i) {
                        mActorInfo.mGameList.Add(gameDefineInfoArray[i]);
                    }
                } else {
                    Debug.LogError("gamelist is null !!!");
                }
            } else {
                Debug.LogError("Actor is not create !!!");
            }
        } else {
            Debug.LogError("GameList JsonMessage New Failed !!!");
        }
    }

    void HandServerListEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            ClientProto.SC_CMD_SERVERLIST serverListRes = JsonUtility.FromJson<ClientProto.SC_CMD_SERVERLIST>(jsonMsg.strMsg);
            if (null != mActorInfo) {
                ClientProto.ServerInfo[] serverInfoArray = serverListRes.body.serverlist;
                if (null != serverInfoArray) {
                    // Replaces the whole list. A null array silently keeps the previous entries.
                    mActorInfo.mServerList.Clear();
                    for (int i = 0; i < serverInfoArray.Length; ++i) {
                        mActorInfo.mServerList.Add(serverInfoArray[i]);
                    }
                }
            } else {
                Debug.LogError("Actor is not create !!!");
            }
        } else {
            Debug.LogError("ServerList JsonMessage New Failed !!!");
        }
    }

    void HandNotifyCurRoomEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            ClientProto.SC_CMD_NOTIFY_CURROOM notifyCurRoomRes = JsonUtility.FromJson<ClientProto.SC_CMD_NOTIFY_CURROOM>(jsonMsg.strMsg);
            if (null != mActorInfo) {
                // Stored for GetNotifyCurRoomBody and also passed on as event 99, which carries
                // the same body object.
                mCurRoomBody = notifyCurRoomRes.body;
                EventArgs_NotifyCurRoom arg = new EventArgs_NotifyCurRoom();
                arg.mBody = notifyCurRoomRes.body;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(99, arg);
            } else {
                Debug.LogError("Actor is not create !!!");
            }
        } else {
            Debug.LogError("NotifyCurRoom JsonMessage New Failed !!!");
        }
    }

    void HandAssetChangeEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {

            ClientProto.SC_CMD_ASSET_CHG assetChgRes = JsonUtility.FromJson<ClientProto.SC_CMD_ASSET_CHG>(jsonMsg.strMsg);
            if (null != assetChgRes) {
                if (null != mActorInfo) {
                    // Only the room-card type changes state: chgVal is added to mCard, so 5 cards
                    // with a chgVal of -2 become 3. Gold and unknown types are ignored.
                    switch ((ClientProto.enChgType)assetChgRes.body.chgType) {
                        case ClientProto.enChgType.enChgType_Gold:
                            break;
                        case ClientProto.enChgType.enChgType_RoomCard:
                            mActorInfo.mCard += assetChgRes.body.chgVal;
                            break;
                        default:
                            break;
                    }
                } else {
                    Debug.LogError("Actor is not create !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
            }
        } else {
            Debug.LogError("Asset Chg JsonMessage New Failed !!!");
        }
    }

    void HandGameRecordEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {

            // The whole reply is forwarded as event 129 without checking any result flag, so
            // listeners must check it themselves.
            ClientProto.SC_CMD_QUERY_GAMERECORD queryGameRecordRes = JsonUtility.FromJson<ClientProto.SC_CMD_QUERY_GAMERECORD>(jsonMsg.strMsg);
            if (null != queryGameRecordRes) {
                EventArgs_QueryGameRecord arg = new EventArgs_QueryGameRecord();
                arg.mGameRecord = queryGameRecordRes;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(129, arg);
            }
        } else {
            Debug.LogError("Asset Chg JsonMessage New Failed !!!");
        }
    }
}
