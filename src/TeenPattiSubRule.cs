/*
 * Forwards game-server messages for this table rule into the global event system. Init registers a
 * handler for each of twelve server message codes (1 to 4 and 6 to 13), and Release removes the
 * same code and handler pairs, so the two calls are meant to come in pairs. Each handler wraps the
 * incoming JsonMessage in a new EventArgs_GameMessage tagged with a rule-specific mEventID and
 * raises it on GlobalEventNotify under the single code 106. Listeners on 106 therefore tell the
 * messages apart only by mEventID. GetGameID returns a fixed ID, and MakeInviteMsg builds share
 * text from the lobby's current room detail.
 */
using ClientProto;
using UnityEngine;

// Teen Patti
public class TeenPattiSubRule : TableSubRule
{
    #region //
    // Init  
    public TeenPattiSubRule()
    {

    }

    // 初使化。
    public override bool Init()
    {
        // Each code gets its own handler. Release removes exactly these pairs, so a code added
        // here without a matching removal there stays registered to this instance after release.
        NetworkManager.AddGSListerner(1, HandGameStartEvent);
        NetworkManager.AddGSListerner(2, HandGaneSeeEvent);
        NetworkManager.AddGSListerner(3, HandGamePackEvent);
        NetworkManager.AddGSListerner(4, HandGameFollowEvent);
        NetworkManager.AddGSListerner(6, HandGameSideShowREQUESTEvent);
        NetworkManager.AddGSListerner(13, HandGameSideShowCONFIRMEvent);
        NetworkManager.AddGSListerner(7, HandGameShowEvent);
        NetworkManager.AddGSListerner(8, HandGameSceneEvent);
        NetworkManager.AddGSListerner(9, HandGameRecordEvent);
        NetworkManager.AddGSListerner(10, HandGameTurnnotifyEvent);
        NetworkManager.AddGSListerner(11, HandGameCgabgeStakeEvent);
        NetworkManager.AddGSListerner(12, HandGameConcludeEvent);

        // return
        return true;
    }

    // 获取游戏ID
    public override string GetGameID()
    {
        // The ID is a string, the same form as the gameid strings the lobby About screen uses to
        // find rule content.
        return "3";
    }

    // 释放
    public override void Release()
    {
        // This mirrors Init code for code. The order of removal follows the order of registration,
        // though no step depends on another.
        NetworkManager.RemoveGSListerner(1, HandGameStartEvent);
        NetworkManager.RemoveGSListerner(2, HandGaneSeeEvent);
        NetworkManager.RemoveGSListerner(3, HandGamePackEvent);
        NetworkManager.RemoveGSListerner(4, HandGameFollowEvent);
        NetworkManager.RemoveGSListerner(6, HandGameSideShowREQUESTEvent);
        NetworkManager.RemoveGSListerner(13, HandGameSideShowCONFIRMEvent);
        NetworkManager.RemoveGSListerner(7, HandGameShowEvent);
        NetworkManager.RemoveGSListerner(8, HandGameSceneEvent);
        NetworkManager.RemoveGSListerner(9, HandGameRecordEvent);
        NetworkManager.RemoveGSListerner(10, HandGameTurnnotifyEvent);
        NetworkManager.RemoveGSListerner(11, HandGameCgabgeStakeEvent);
        NetworkManager.RemoveGSListerner(12, HandGameConcludeEvent);
    }

    /// <summary>
    /// Builds the invite and share text for the room the lobby currently holds.
    /// </summary>
    public override InvalieMessage MakeInviteMsg()
    {
        InvalieMessage msg = new InvalieMessage();
        ClientProto.RoomDetail detail = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
        // With no room detail, a message object is still returned, with every field left at its
        // default, so callers get no null.
        if (detail == null)
        {
            return msg;
        }
        msg.title = "黑皮麻将约战";
        // The description joins the room's roomid, playercount and gamecount into one sentence.
        // For example, room 1234 with 4 players and 8 games puts 1234, 4 and 8 into the text in
        // that order.
        msg.desc = "黑皮麻将约战，房间ID:" + detail.roomid + "," + detail.playercount + "人局,局数:" + detail.gamecount + ",一起来玩吧!";
        msg.url = "https://fir.im/APP_ID";
        msg.shareTitle = "黑皮麻将：经典玩法,乐在其中";
        msg.shareDesc = "快跟我一起玩经典黑皮麻将吧！";
        return msg;
    }

    public void Clear()
    {
    }
    #endregion

    #region //网络事件
    /// <summary>
    /// Every handler follows this pattern. A fresh args object per message means nothing is shared
    /// between messages, and all of them go out on event code 106, so only mEventID tells a
    /// subscriber which server message arrived.
    /// </summary>
    private void HandGameStartEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_START;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGaneSeeEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SEE;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGamePackEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_PACK;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGameFollowEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_FLLOW;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    /// <summary>
    /// Side-show requests (code 6) and confirmations (code 13) reach subscribers as two separate
    /// event IDs.
    /// </summary>
    private void HandGameSideShowREQUESTEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SIDESHOW_REQUEST;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGameSideShowCONFIRMEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SIDESHOW_CONFIRM;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGameShowEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SHOW;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGameSceneEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_SCENE;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGameRecordEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_RECORD;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGameTurnnotifyEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_TURNNOTIFY;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGameCgabgeStakeEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_CHANGESTAKE;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }

    private void HandGameConcludeEvent(JsonMessage jsonMsg)
    {
        EventArgs_GameMessage args = new EventArgs_GameMessage();
        args.mEventID = GlobalEventDef.EVENT_GLOBAL_SUBS_GAME_CONCLUDE;
        args.message = jsonMsg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(106, args);
    }
    #endregion
}
