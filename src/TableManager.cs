/*
 * Singleton that owns the Table and handles room-level server messages: ready, leave, player
 * offline, dismissal and dismissal answers. Init must run before GetTable returns a Table. Init
 * also registers the listeners that OnDestroy removes, and OnDestroy releases the table as well.
 * Requests go out as plain JSON commands, and most replies are turned into GlobalEventNotify
 * events, so listeners receive parsed objects.
 */
using System;
using UnityEngine;
using ClientProto;

public class TableManager : LMMonoSingleton<TableManager> {
    private Table mTable;

    public TableManager() { }

    public void Init() {
        mTable = new Table();
        AddListerner();
    }

    /// <summary>
    /// Unity calls this when the object is destroyed. The null check covers the case where Init
    /// never ran, while listener removal runs either way.
    /// </summary>
    private void OnDestroy() {
        if (mTable != null) {
            mTable.Release();
        }
        RemoveListerner();
    }

    /// <summary>
    /// Each command registered here must be removed in RemoveListerner with the same handler.
    /// </summary>
    public void AddListerner()
    {
        NetworkManager.AddListerner(command.CMD_GAME_REAY, HandReadyEvent);
        NetworkManager.AddListerner(command.CMD_LEAVE_ROOM, HandLeaveRoomEvent);
        NetworkManager.AddListerner(command.CMD_PLAYER_OFFLINE, HandPlayerOfflineEvent);
        NetworkManager.AddListerner(command.CMD_ROOM_DISMISS, HandDismissEvent);
        NetworkManager.AddListerner(command.CMD_DISMISS_ROOM_AGREE, HandDismissRoomAgreeEvent);
    }

    public void RemoveListerner()
    {
        NetworkManager.RemoveListerner(command.CMD_GAME_REAY, HandReadyEvent);
        NetworkManager.RemoveListerner(command.CMD_LEAVE_ROOM, HandLeaveRoomEvent);
        NetworkManager.RemoveListerner(command.CMD_PLAYER_OFFLINE, HandPlayerOfflineEvent);
        NetworkManager.RemoveListerner(command.CMD_ROOM_DISMISS, HandDismissEvent);
        NetworkManager.RemoveListerner(command.CMD_DISMISS_ROOM_AGREE, HandDismissRoomAgreeEvent);
    }

    public Table GetTable()
    {
        return mTable;
    }

    /// <summary>
    /// 准备请求
    /// </summary>
    public void SendGameReadyReq() {
        CS_CMD_GAME_REAY req = new CS_CMD_GAME_REAY();
        req.cmd = (int)command.CMD_GAME_REAY;
        String message = JsonUtility.ToJson(req);
        NetworkManager.Send(message, false);
    }

    /// <summary>
    /// 离开请求
    /// </summary>
    public void SendLeaveReq() {
        CS_CMD_LEAVE_ROOM req = new CS_CMD_LEAVE_ROOM();
        req.cmd = (int) command.CMD_LEAVE_ROOM;
        String message = JsonUtility.ToJson(req);
        NetworkManager.Send(message, false);
    }

    /// <summary>
    /// 解散房间反馈
    /// </summary>
    public void SendDismissRoomAgree(bool bAgreeDismiss)
    {
        // Sends the player's answer in bAgree. Replies with this command are handled by
        // HandDismissRoomAgreeEvent.
        var req = new CS_CMD_DISMISS_ROOM_AGREE();
        req.cmd = (int) command.CMD_DISMISS_ROOM_AGREE;
        req.body = new CS_CMD_DISMISS_ROOM_AGREE_body();
        req.body.bAgree = bAgreeDismiss;
        var strMsg = JsonUtility.ToJson(req);
        NetworkManager.Send(strMsg, false);
    }

    /// <summary>
    /// Publishes EVENT_GLOBAL_GAME_READY with the user id only when body.result is true. A failure
    /// is logged with body.error and raises no event.
    /// </summary>
    private void HandReadyEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            ClientProto.SC_CMD_GAME_REAY msg = jsonMsg.Parse<ClientProto.SC_CMD_GAME_REAY>();
            if (msg.body.result) {
                EventArgs_GameReady readyMsg = new EventArgs_GameReady();
                readyMsg.mUserid = msg.body.userid;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAME_READY, readyMsg);
            }   else {
                Debug.LogError("Ready ErrorMsg : " + msg.body.error);
            }
        }   else {
            Debug.LogError("Ready JsonMessage New Failed !!!");
        }
    }

    /// <summary>
    /// Leave, dismiss and dismiss-answer replies all share the EVENT_GLOBAL_LEAVE_ROOM_MSG channel.
    /// Listeners must switch on mEventID and read the matching field, which is mLevelRoom here.
    /// </summary>
    private void HandLeaveRoomEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_LEAVE_ROOM msg = jsonMsg.Parse<SC_CMD_LEAVE_ROOM>();
            Debug.Log("SC_CMD_LEAVE_ROOM Msg Success !!!");
            EventArgs_LevelRoomMsg levelRoomMsg = new EventArgs_LevelRoomMsg();
            levelRoomMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_LEAVE_ROOM;
            levelRoomMsg.mLevelRoom = msg;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_LEAVE_ROOM_MSG, levelRoomMsg);
        } else {
            Debug.LogError("LeaveRoom JsonMessage New Failed !!!");
        }
    }

    /// <summary>
    /// Offline notices are only logged, and no event is raised.
    /// </summary>
    private void HandPlayerOfflineEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_PLAYER_OFFLINE msg = jsonMsg.Parse<SC_CMD_PLAYER_OFFLINE>();
            Debug.Log("user : " + msg.body.userid + " is offline !!!");
        }   else {
            Debug.LogError("LeaveRoom JsonMessage New Failed !!!");
        }
    }

    private void HandGameStartEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_START msg = jsonMsg.Parse<SC_CMD_GAME_START>();
            Debug.Log("HandGameStartEvent");
        }   else {
            Debug.LogError("LeaveRoom JsonMessage New Failed !!!");
        }
    }
    
    /// <summary>
    /// Published on the leave-room channel with mEventID EVENT_GLOBAL_ROOM_DISMISS and the payload
    /// in mRoomDismiss.
    /// </summary>
    private void HandDismissEvent(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<SC_CMD_ROOM_DISMISS>();
            EventArgs_LevelRoomMsg levelRoomMsg = new EventArgs_LevelRoomMsg();
            levelRoomMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_ROOM_DISMISS;
            levelRoomMsg.mRoomDismiss = msg;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_LEAVE_ROOM_MSG, levelRoomMsg);
        }
        else
        {
            Debug.LogError("Room Dismiss JsonMessage New Failed !!!");
        }
    }

    /// <summary>
    /// Published on the same channel with mEventID EVENT_GLOBAL_DISMISS_ROOM_AGREE and the payload
    /// in mRoomDismissAgree.
    /// </summary>
    private void HandDismissRoomAgreeEvent(JsonMessage jsonMsg)
    {
        if (jsonMsg != null)
        {
            var msg = jsonMsg.Parse<SC_CMD_DISMISS_ROOM_AGREE>();
            EventArgs_LevelRoomMsg levelRoomMsg = new EventArgs_LevelRoomMsg();
            levelRoomMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_DISMISS_ROOM_AGREE;
            levelRoomMsg.mRoomDismissAgree = msg;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_LEAVE_ROOM_MSG, levelRoomMsg);
        }
        else
        {
            Debug.LogError("Room Dismiss Agree JsonMessage New Failed !!!");
        }
    }
}
