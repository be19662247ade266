/*
 * Tracks the room the player is in and handles the create-room, join-room and game-config replies.
 * The Send methods serialize requests. On success the handlers store the RoomDetail (and, for
 * joins, the in-game flag), then either switch the state machine to "CStateGame" or, if it is
 * already active, refresh member icons and raise event 107. A coroutine downloads member avatars
 * one at a time and caches them per chair until Clear. On failure a message box shows English text
 * for known server error strings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LobbyManager : LMMonoSingleton<LobbyManager> {

    /// <summary>
    /// Null until a join or create reply succeeds. The chair and user lookups dereference it, so
    /// they require a room to have been received.
    /// </summary>
    private ClientProto.RoomDetail mRoomDetail = null;
    /// <summary>
    /// Set only by join replies. Create replies leave it unchanged.
    /// </summary>
    private bool mIsInGame = false;
    /// <summary>
    /// Keyed by chair number. A chair that already has a sprite is not downloaded again until
    /// Clear, even if the room details change.
    /// </summary>
    private Dictionary<int, Sprite> mMemberIcon = new Dictionary<int, Sprite>();

    public void Init() {
        AddListerner();
    }

    void OnDestroy() {
        RemoveListerner();
    }

    public void AddListerner() {
        NetworkManager.AddListerner(ClientProto.command.CMD_JOIN_ROOM, HandJoinRoomEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_CREATE_ROOM, HandCreateRoomEvent);
        NetworkManager.AddListerner(ClientProto.command.CMD_QUERY_GAMECONFIG, HandQueryGameConfigEvent);
    }

    public void RemoveListerner() {
        NetworkManager.RemoveListerner(ClientProto.command.CMD_JOIN_ROOM, HandJoinRoomEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_CREATE_ROOM, HandCreateRoomEvent);
        NetworkManager.RemoveListerner(ClientProto.command.CMD_QUERY_GAMECONFIG, HandQueryGameConfigEvent);
    }

    public void Clear() {
        mIsInGame = false;
        mRoomDetail = null;
        mMemberIcon.Clear();
    }

    public ClientProto.RoomDetail GetRoomDetail() {
        return mRoomDetail;
    }

    public bool IsInGame() {
        return mIsInGame;
    }

    /// <summary>
    /// Linear search that returns the first member on that chair, or an empty string when the chair
    /// is empty.
    /// </summary>
    public string GetUserNameByChairID(int iChairID) {
        string strUserName = string.Empty;
        for (int i = 0; i < mRoomDetail.memberlist.Length; ++i) {
            if (mRoomDetail.memberlist[i].chair == iChairID) {
                strUserName = mRoomDetail.memberlist[i].name;
                break;
            }
        }
        return strUserName;
    }

    /// <summary>
    /// Exact string comparison on member id. Returns an empty string when no member matches.
    /// </summary>
    public string GetUserNameByUserID(string strUserID) {
        string strUserName = string.Empty;
        for (int i = 0; i < mRoomDetail.memberlist.Length; ++i) {
            if (mRoomDetail.memberlist[i].id.Equals(strUserID)) {
                strUserName = mRoomDetail.memberlist[i].name;
                break;
            }
        }
        return strUserName;
    }

    /// <summary>
    /// Returns null before any room has been received.
    /// </summary>
    public string GetPrivateRule() {
        if (null != mRoomDetail) {
            return mRoomDetail.privaterule;
        }
        return null;
    }

    private void PrintRoomDetail() {
    }

    /// <summary>
    /// Here gameid is sent as a string and the mode as its int value.
    /// </summary>
    public void SendQueryGameConfig(string strGameID,ClientProto.enGameMode mode) {
        ClientProto.CS_CMD_QUERY_GAMECONFIG queryGameConfigReq = new ClientProto.CS_CMD_QUERY_GAMECONFIG();
        queryGameConfigReq.cmd = (int)ClientProto.command.CMD_QUERY_GAMECONFIG;
        queryGameConfigReq.body = new ClientProto.CS_CMD_QUERY_GAMECONFIG_body();
        queryGameConfigReq.body.gameid = strGameID;
        queryGameConfigReq.body.mode = (int)mode;
        string jsonQueryGameConfigReq = JsonUtility.ToJson(queryGameConfigReq);
        NetworkManager.Send(jsonQueryGameConfigReq);
    }

    public void SendJoinRoomReq(string strRoomID) {
        ClientProto.CS_CMD_JOIN_ROOM joinRoomReq = new ClientProto.CS_CMD_JOIN_ROOM();
        joinRoomReq.cmd = (int)ClientProto.command.CMD_JOIN_ROOM;
        joinRoomReq.body = new ClientProto.CS_CMD_JOIN_ROOM_body();
        joinRoomReq.body.roomid = strRoomID;
        string jsonJoinRoomReq = JsonUtility.ToJson(joinRoomReq);
        NetworkManager.Send(jsonJoinRoomReq);
    }

    /// <summary>
    /// Each argument is copied into the request unchanged, with the enums sent as ints.
    /// </summary>
    public void SendCreateRoomReq(string strGameID, ClientProto.enGameMode mode, int iGameCnt,
        int iPlayerCnt, ClientProto.PayWay payWay, string strPrivaterule) {

        ClientProto.CS_CMD_CREATE_ROOM createRoomReq = new ClientProto.CS_CMD_CREATE_ROOM();
        createRoomReq.cmd = (int)ClientProto.command.CMD_CREATE_ROOM;
        createRoomReq.body = new ClientProto.CS_CMD_CREATE_ROOM_body();
        createRoomReq.body.gameid = strGameID;
        createRoomReq.body.mode = (int)mode;
        createRoomReq.body.gamecount = iGameCnt;
        createRoomReq.body.playercount = iPlayerCnt;
        createRoomReq.body.payWay = (int)payWay;
        createRoomReq.body.privaterule = strPrivaterule;
        string jsonCreateRoomReq = JsonUtility.ToJson(createRoomReq);
        NetworkManager.Send(jsonCreateRoomReq);
    }

    private void HandJoinRoomEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            ClientProto.SC_CMD_JOIN_ROOM joinRoomRes = jsonMsg.Parse<ClientProto.SC_CMD_JOIN_ROOM>();
            if (joinRoomRes.body.result) {
                mIsInGame = joinRoomRes.body.bInGame;
                mRoomDetail = joinRoomRes.body.roominfo;
                PrintRoomDetail();

                // The first room reply switches to the game state. Icon caching and event 107 run
                // only when the game state is already active.
                if (!com.CalriTia.StateMachine.CStateMachine.GetCurrentState().Equals("CStateGame")) {
                    com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateGame", false);
                } else {
                    CacheMemberIcon();
                    EventArgs_UpdateRoomDetails arg = new EventArgs_UpdateRoomDetails();
                    arg.mRoomDetail = mRoomDetail;
                    // Event 107 is raised at once with the current details. CacheMemberIconImp
                    // raises it a second time after its downloads finish.
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(107, arg);
                }

            } else {
                Debug.LogError("JoinRoom ErrorMsg : " + joinRoomRes.body.error);

                GameObject messageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
                if (null != messageBox) {
                    LobbyMessageBox lobbyMessageBox = messageBox.GetComponent<LobbyMessageBox>();
                    if (null != lobbyMessageBox) {
                        // The server error text must match exactly. Any other text gets the
                        // generic message.
                        if (joinRoomRes.body.error.Equals("房间已经满了")) {
                            lobbyMessageBox.SetDisplay("The room is full !!!!");
                        } else {
                            lobbyMessageBox.SetDisplay("Common Error !!!! ");
                        }
                    }
                }
            }
        } else {
            Debug.LogError("JoinRoom JsonMessage New Failed !!!");
        }
    }

    /// <summary>
    /// Returns null when no sprite is cached for that chair.
    /// </summary>
    public Sprite GetMemberIcon(int iChair) {
        Sprite sptrite=null;
        if (mMemberIcon.TryGetValue(iChair, out sptrite)) {
            return sptrite;
        }
        return sptrite;
    }

    /// <summary>
    /// Downloads one member at a time and skips chairs already cached or with an empty icon URL. A
    /// failed download is logged and skipped. After the loop, event 107 is raised even if nothing
    /// new was cached.
    /// </summary>
    IEnumerator CacheMemberIconImp() {
        for (int i = 0; i < mRoomDetail.memberlist.Length; ++i) {
            if (mMemberIcon.ContainsKey(mRoomDetail.memberlist[i].chair)) {
                continue;
            }
            if (null == mRoomDetail.memberlist[i].icon || mRoomDetail.memberlist[i].icon.Length == 0) {
                continue;
            }
            using WWW getHeadIcon = new WWW(mRoomDetail.memberlist[i].icon);
            yield return getHeadIcon;
            if (!string.IsNullOrEmpty(getHeadIcon.error)) {
                Debug.LogError("CacheMemberIcon : " + getHeadIcon.error);
                continue;
            }
            // LoadImageIntoTexture resizes the texture to the downloaded image, so 64x64 is only
            // the starting size. The sprite rect reads width and height after loading and pivots
            // at the centre.
            Texture2D tex = new Texture2D(64, 64, TextureFormat.RGB24, false);
            getHeadIcon.LoadImageIntoTexture(tex);
            Sprite sptrite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            mMemberIcon[mRoomDetail.memberlist[i].chair] = sptrite;
        }

        EventArgs_UpdateRoomDetails roomDetails = new EventArgs_UpdateRoomDetails();
        roomDetails.mRoomDetail = mRoomDetail;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(107, roomDetails);
    }

    public void CacheMemberIcon() {
        // Runs on this MonoBehaviour, so the coroutine stops if the singleton's GameObject is
        // destroyed.
        StartCoroutine(CacheMemberIconImp());
    }

    private void HandCreateRoomEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            ClientProto.SC_CMD_CREATE_ROOM createRoomRes = jsonMsg.Parse<ClientProto.SC_CMD_CREATE_ROOM>();
            // Same flow as a join reply, except that mIsInGame is left unchanged.
            if (createRoomRes.body.result) {
                mRoomDetail = createRoomRes.body.roominfo;
                PrintRoomDetail();

                if (!com.CalriTia.StateMachine.CStateMachine.GetCurrentState().Equals("CStateGame")) {
                    com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateGame", false);
                } else {
                    CacheMemberIcon();
                    EventArgs_UpdateRoomDetails arg = new EventArgs_UpdateRoomDetails();
                    arg.mRoomDetail = mRoomDetail;
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(107, arg);
                }

            } else {
                Debug.LogError("CreateRoom ErrorMsg : " + createRoomRes.body.error);

                GameObject messageBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
                if (null != messageBox) {
                    LobbyMessageBox lobbyMessageBox = messageBox.GetComponent<LobbyMessageBox>();
                    if (null != lobbyMessageBox) {
                        // Server error strings are compared exactly and mapped to English text.
                        // Unrecognised errors fall through to the generic message.
                        if (createRoomRes.body.error.Equals("房卡不足")) {
                            lobbyMessageBox.SetDisplay("Room Card not enough !!!!");
                        } else if (createRoomRes.body.error.Equals("扣除房卡失败")) {
                            lobbyMessageBox.SetDisplay("Consume Room Card Failed !!!!");
                        } else if (createRoomRes.body.error.Equals("玩家已经在房间里了")) {
                            lobbyMessageBox.SetDisplay("The player is already in the room !!!!");
                        } else if (createRoomRes.body.error.Equals("房间已经满了")) {
                            lobbyMessageBox.SetDisplay("The room is full !!!!");
                        } else {
                            lobbyMessageBox.SetDisplay("Common Error !!!! ");
                        }
                    }
                }
            }
        } else {
            Debug.LogError("CreateRoom JsonMessage New Failed !!!");
        }
    }

    private void HandQueryGameConfigEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            ClientProto.SC_CMD_QUERY_GAMECONFIG queryGameConfigRes = jsonMsg.Parse<ClientProto.SC_CMD_QUERY_GAMECONFIG>();
            if (null != queryGameConfigRes) {
                // A failed result is only logged. Event 126 is still raised with the reply, so
                // listeners must check the result themselves.
                if (!queryGameConfigRes.body.result) {
                    Debug.LogError("queryGameConfigRes.body.result : " + queryGameConfigRes.body.result + " errmsg : " + queryGameConfigRes.body.errmsg);
                }
                EventArgs_QueryGameConfig arg = new EventArgs_QueryGameConfig();
                arg.mQueryGameConfigRes = queryGameConfigRes;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(126, arg);
            }
        } else {
            Debug.LogError("QueryGameConfig JsonMessage New Failed !!!");
        }
    }
}
