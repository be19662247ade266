/*
 * Handles the thirteen-card game's in-room traffic. Init registers one handler per game-server
 * subcommand, and Release removes the same set. Outgoing requests are serialized to JSON and then
 * wrapped by SendGameMessageReq as the privatedata string of a generic game message, so a JSON
 * string travels inside JSON. Incoming messages take the reverse path: the envelope is parsed, its
 * privatedata is parsed into the specific payload, and most handlers republish it as an
 * EVENT_GLOBAL_GAMEMESSAGE event whose mEventID tells listeners which payload field is filled.
 * Four payloads are also cached for polling through the getters until Clear resets them.
 */
using System.Collections.Generic;
using UnityEngine;
using Poker13zProto;
using ClientProto;

public class Poker13CardSubRule : TableSubRule {

    /// <summary>
    /// Latest deal payload. HandSendCardEvent stores it before checking the result flag, so
    /// GetSendCard can return a payload whose body.result is false.
    /// </summary>
    private SC_CMD_SENDCARD mSendCard;
    /// <summary>
    /// Latest payload of the CMD_ONE_CHANGE subcommand, cached by HandMatchCardsEvent.
    /// </summary>
    private SC_CMD_MATCH_CARDS mMatchCard;
    /// <summary>
    /// Game-over payload, written only by HandGameOverEvent.
    /// </summary>
    private SC_CMD_GAME_OVER mGameOver;
    /// <summary>
    /// Latest show payload. It is stored before the result check, so it also holds failed shows.
    /// </summary>
    private SC_CMD_SHOWCARD mShowCard;

    public Poker13CardSubRule() {}
    /// <summary>
    /// Binds the nine subcommands to their handlers; note CMD_UPDATE_SCORE goes to HandCompareEvent
    /// and CMD_ONE_CHANGE to HandMatchCardsEvent. Table keeps the rule only when this returns true,
    /// which it always does here. Every line added here needs a matching line in Release, or that
    /// handler stays registered after Table releases the rule.
    /// </summary>
    public override bool Init() {
        NetworkManager.AddGSListerner((int)Poker13zProto.command.CMD_SENDARD, HandSendCardEvent);
        NetworkManager.AddGSListerner((int) Poker13zProto.command.CMD_SHOWARD, HandShowCardEvent);
        NetworkManager.AddGSListerner((int)Poker13zProto.command.CMD_UPDATE_SCORE, HandCompareEvent);
        NetworkManager.AddGSListerner((int)Poker13zProto.command.CMD_ONE_KEY_BAIPAI, HandOneKeyEvent);
        NetworkManager.AddGSListerner((int)Poker13zProto.command.CMD_CHECK_BAIPAI, HandCheckBaiPaiEvent);
        NetworkManager.AddGSListerner((int)Poker13zProto.command.CMD_ONE_CHANGE, HandMatchCardsEvent);
        NetworkManager.AddGSListerner((int)Poker13zProto.command.CMD_GAME_OVER, HandGameOverEvent);
        NetworkManager.AddGSListerner((int)Poker13zProto.command.CMD_GAME_SCENE_INFO, HandSceneInfoEvent);
        NetworkManager.AddGSListerner((int) Poker13zProto.command.CMD_QUERY_NOTICE, HandQueryNoticeEvent);
        return true;
    }

    /// <summary>
    /// Must equal the key "1" under which Table registers this type, because
    /// GetTableSubRuleByGameID matches on this return value.
    /// </summary>
    public override string GetGameID() {
        return "1";
    }

    /// <summary>
    /// Builds the invite text from the current room detail. With no room detail it returns a new
    /// message with every field left at its default, not null.
    /// </summary>
    public override InvalieMessage MakeInviteMsg() {
        InvalieMessage res = new InvalieMessage();

        var currRoomDetail = LobbyManager.GetInstance().GetRoomDetail();
        if (currRoomDetail == null) {
            return res;
        }

        res.title = "十三张约战";
        // For room 123456 with 4 players and 10 games, the description carries 123456, 4 and 10 in
        // that order between the fixed text pieces.
        res.desc = "十三张约战，房间ID:" + currRoomDetail.roomid + "," + currRoomDetail.playercount +
        "人局,局数:" + currRoomDetail.gamecount + ",一起来玩吧!";
        res.url = "https://download.example/app";
        res.shareTitle = "十三张：经典玩法,乐在其中";
        res.shareDesc = "快跟我一起玩经典十三张吧！";

        return res;
    }

    /// <summary>
    /// Removes exactly the handlers Init added, passing the same methods so each registration is
    /// matched. Table calls this on return to the home state and from its own Release.
    /// </summary>
    public override void Release()
    {
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_SENDARD, HandSendCardEvent);
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_SHOWARD, HandShowCardEvent);
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_UPDATE_SCORE, HandCompareEvent);
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_ONE_KEY_BAIPAI, HandOneKeyEvent);
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_CHECK_BAIPAI, HandCheckBaiPaiEvent);
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_ONE_CHANGE, HandMatchCardsEvent);
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_GAME_OVER, HandGameOverEvent);
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_GAME_SCENE_INFO, HandSceneInfoEvent);
        NetworkManager.RemoveGSListerner((int)Poker13zProto.command.CMD_QUERY_NOTICE, HandQueryNoticeEvent);
    }

    /// <summary>
    /// Drops all four cached payloads so the getters return null until the matching messages arrive
    /// again. Nothing in this class calls it, so the owner of the rule decides when cached round
    /// data is stale.
    /// </summary>
    public void Clear() {
        mSendCard = null;
        mMatchCard = null;
        mGameOver = null;
        mShowCard = null;
    }

    /// <summary>
    /// Each getter returns whatever its handler last stored, or null before any such message and
    /// after Clear.
    /// </summary>
    public SC_CMD_SENDCARD GetSendCard() { return mSendCard; }
    public SC_CMD_MATCH_CARDS GetMatchCard() { return mMatchCard; }
    public SC_CMD_GAME_OVER GetGameOver() { return mGameOver; }
    public SC_CMD_SHOWCARD GetShowCard() { return mShowCard; }

    /// <summary>
    /// Sends a body-less notice query. A server message with the same subcommand is handled by
    /// HandQueryNoticeEvent.
    /// </summary>
    public void SendQueryNoticeReq() {
        CS_CMD_QUERY_NOTICE req = new CS_CMD_QUERY_NOTICE();
        req.cmd = (int) Poker13zProto.command.CMD_QUERY_NOTICE;

        var strMsg = JsonUtility.ToJson(req);
        SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, Poker13zProto.command.CMD_QUERY_NOTICE, strMsg);
    }

#region 摆牌请求

    /// <summary>
    /// Sends the three arranged rows plus the show type cast to int. The arrays are serialized as
    /// given, with no check of their lengths or contents here. A server message with this
    /// subcommand is handled by HandShowCardEvent.
    /// </summary>
    public void SendShowGameReq(enShowType showType, int[] firstList, int[] middleList, int[] lastList) {
        var show = new CS_CMD_SHOWCARD();
        show.cmd = (int)Poker13zProto.command.CMD_SHOWARD;
        show.body = new CS_CMD_SHOWCARD_body();
        show.body.firstList = firstList;
        show.body.middleList = middleList;
        show.body.lastList = lastList;
        show.body.showType = (int)showType;

        string strMsg = JsonUtility.ToJson(show);
        SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, Poker13zProto.command.CMD_SHOWARD, strMsg);
    }

    /// <summary>
    /// Sends a request that carries only the subcommand; the matching server message is handled by
    /// HandOneKeyEvent.
    /// </summary>
    public void SendOneKeyReq() {
        CS_CMD_ONE_KEY_BAIPAI req = new CS_CMD_ONE_KEY_BAIPAI();
        req.cmd = (int)Poker13zProto.command.CMD_ONE_KEY_BAIPAI;
        var strMsg = JsonUtility.ToJson(req);
        SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, Poker13zProto.command.CMD_ONE_KEY_BAIPAI, strMsg);
    }

    /// <summary>
    /// Sends a partial arrangement, with curDao naming the row in question, for a server check.
    /// Each list is copied element by element into a new array, and a null or empty list leaves
    /// that row null. Example: firstList {12, 25, 38} becomes an int[3] with the same values, while
    /// an empty midList sets middleList to null.
    /// </summary>
    public void SendCheckReq(List<int> firstList, List<int> midList, List<int> endList, enDao curDao)
    {
        CS_CMD_CHECK_BAIPAI body = new CS_CMD_CHECK_BAIPAI();
        body.cmd = (int)Poker13zProto.command.CMD_CHECK_BAIPAI;
        body.body = new CS_CMD_CHECK_BAIPAI_body();
        body.body.curDao = (int)curDao;
        if (firstList != null && firstList.Count > 0) {
            body.body.firstList = new int[firstList.Count];
            for (int i = 0; i < body.body.firstList.Length; i++)
            {
                body.body.firstList[i] = firstList[i];
            }
        } else {
            body.body.firstList = null;
        }

        if (midList != null && midList.Count > 0)
        {
            body.body.middleList = new int[midList.Count];
            for (int i = 0; i < body.body.middleList.Length; i++)
            {
                body.body.middleList[i] = midList[i];
            }
        }
        else {
            body.body.middleList = null;
        }

        if (endList != null && endList.Count > 0)
        {
            body.body.lastList = new int[endList.Count];
            for (int i = 0; i < body.body.lastList.Length; i++)
            {
                body.body.lastList[i] = endList[i];
            }
        }
        else
        {
            body.body.lastList = null;
        }
        string strMsg = JsonUtility.ToJson(body);
        SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, Poker13zProto.command.CMD_CHECK_BAIPAI, strMsg);
    }

    /// <summary>
    /// Fetches the private-room rule JSON from LobbyManager and parses it again on every call, then
    /// returns bIsMingPai. With no rule string, or a parse that yields null, it returns false.
    /// </summary>
    public bool IsMingPai()
    {
        var privateRule = LobbyManager.GetInstance().GetPrivateRule();
        if (privateRule != null)
        {
            PrivateRule rule = JsonUtility.FromJson<PrivateRule>(privateRule);
            if (rule != null)
            {
                return rule.bIsMingPai;
            }
        }
        return false;
    }

    /// <summary>
    /// Same parse as IsMingPai, returning bHasHorse, or false when no rule is available.
    /// </summary>
    public bool HasHouseCard()
    {
        var privateRule = LobbyManager.GetInstance().GetPrivateRule();
        if (privateRule != null)
        {
            PrivateRule rule = JsonUtility.FromJson<PrivateRule>(privateRule);
            if (rule != null)
            {
                return rule.bHasHorse;
            }
        }
        return false;
    }

    /// <summary>
    /// Same parse again, returning horseCardId, or -1 when there is no rule string or it parses to
    /// null.
    /// </summary>
    public int GetHouseCardID()
    {
        var privateRule = LobbyManager.GetInstance().GetPrivateRule();
        if (privateRule != null)
        {
            PrivateRule rule = JsonUtility.FromJson<PrivateRule>(privateRule);
            if (rule != null)
            {
                return rule.horseCardId;
            }
        }
        return -1;
    }

#endregion

    /// <summary>
    /// Builds the envelope for an already serialized payload. cmd is always the generic game
    /// message, subcmd names the game command, and privatedata holds the inner JSON as a string, so
    /// that JSON is escaped again when the envelope is serialized. The result goes to
    /// NetworkManager.Send with false as the second argument.
    /// </summary>
    private void SendGameMessageReq(ClientProto.command id, Poker13zProto.command subId, string strMsg) {
        var req = new CS_CMD_GAME_MESSAGE();
        req.cmd = (int)id;
        req.subcmd = (int)subId;
        req.body = new CS_CMD_GAME_MESSAGE_body();
        req.body.privatedata = strMsg;

        string message = JsonUtility.ToJson(req);
        NetworkManager.Send(message, false);
    }

    /// <summary>
    /// Parses the envelope, then the deal payload from privatedata, and caches it. On success it
    /// publishes the payload as EVENT_GLOBAL_SENDCARD inside EVENT_GLOBAL_GAMEMESSAGE; on failure
    /// it only logs an error.
    /// </summary>
    private void HandSendCardEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            var sendCard = JsonUtility.FromJson<SC_CMD_SENDCARD>(msg.body.privatedata);
            mSendCard = sendCard;
            if (sendCard.body.result)
            {
                EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
                gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_SENDCARD;
                gameMsg.mSendCard = sendCard;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
            }
            else
            {
                Debug.LogError("Send Card Error");
            }
        }
        else
        {
            Debug.LogError("Send Card JsonMessage New Failed !!!");
        }
    }

    /// <summary>
    /// A successful show is republished with the full payload. A failed one is republished as
    /// EVENT_GLOBAL_SHOWCARD_REEOR carrying only body.iCharId in mDaoshuiChairID, so listeners of
    /// that event get no row data.
    /// </summary>
    private void HandShowCardEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            SC_CMD_SHOWCARD showCard = JsonUtility.FromJson<SC_CMD_SHOWCARD>(msg.body.privatedata);
            mShowCard = showCard;
            if (showCard.body.result) {
                EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
                gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_SHOWCARD;
                gameMsg.mShowCard = showCard;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
            }   else {
                EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
                gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_SHOWCARD_REEOR;
                gameMsg.mDaoshuiChairID = showCard.body.iCharId;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
            }
        } else {
           Debug.LogError("Show Card JsonMessage New Failed !!!");
        }
    }

    /// <summary>
    /// Bound to CMD_UPDATE_SCORE. It forwards the payload as EVENT_GLOBAL_COMPARE without caching
    /// it or checking any result flag.
    /// </summary>
    private void HandCompareEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            SC_CMD_COMPARE comPare = JsonUtility.FromJson<SC_CMD_COMPARE>(msg.body.privatedata);
            EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
            gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_COMPARE;
            gameMsg.mComareCard = comPare;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
        } else {
            Debug.LogError("Compare Card JsonMessage New Failed !!!");
        }
    }
    
    /// <summary>
    /// Forwards the one-key arrangement payload as EVENT_GLOBAL_ONE_KEY_BAIPAI without caching it.
    /// </summary>
    private void HandOneKeyEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            SC_CMD_ONE_KEY_BAIPAI change = JsonUtility.FromJson<SC_CMD_ONE_KEY_BAIPAI>(msg.body.privatedata);
            EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
            gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_ONE_KEY_BAIPAI;
            gameMsg.mOneKeyBaiPai = change;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
        } else {
            Debug.LogError("Compare Card JsonMessage New Failed !!!");
        }
    }

    /// <summary>
    /// Forwards the CMD_CHECK_BAIPAI payload as EVENT_GLOBAL_CHECK_BAIPAI without caching it.
    /// </summary>
    private void HandCheckBaiPaiEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            SC_CMD_CHECK_BAIPAI result = JsonUtility.FromJson<SC_CMD_CHECK_BAIPAI>(msg.body.privatedata);
            EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
            gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_CHECK_BAIPAI;
            gameMsg.mCheckBaiPai = result;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
        }
        else
        {
            Debug.LogError("Compare Card JsonMessage New Failed !!!");
        }
    }

    /// <summary>
    /// Bound to CMD_ONE_CHANGE. It caches the payload in mMatchCard and also publishes it as
    /// EVENT_GLOBAL_MATCH_CARDS.
    /// </summary>
    private void HandMatchCardsEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            SC_CMD_MATCH_CARDS matchCard = JsonUtility.FromJson<SC_CMD_MATCH_CARDS>(msg.body.privatedata);
            mMatchCard = matchCard;
            EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
            gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_MATCH_CARDS;
            gameMsg.mMatchCard = matchCard;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
        } else {
            Debug.LogError("Match Card JsonMessage New Failed !!!");
        }
    }
    /// <summary>
    /// Unlike the other handlers, this one publishes no event. It only stores the payload, so
    /// GetGameOver is the only way to read it.
    /// </summary>
    private void HandGameOverEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            mGameOver = JsonUtility.FromJson<SC_CMD_GAME_OVER>(msg.body.privatedata);
        } else {
            Debug.LogError("Match Card JsonMessage New Failed !!!");
        }
    }
    /// <summary>
    /// Forwards the scene-info payload as EVENT_GLOBAL_SCENE_INFO without caching it.
    /// </summary>
    private void HandSceneInfoEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            SC_CMD_GAME_SCENE_INFO sceneInfo = JsonUtility.FromJson<SC_CMD_GAME_SCENE_INFO>(msg.body.privatedata);
            EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
            gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_SCENE_INFO;
            gameMsg.mSceneInfo = sceneInfo;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
        }
        else {
            Debug.LogError("Scene Info JsonMessage New Failed !!!");
        }
    }
    /// <summary>
    /// Forwards the notice payload as EVENT_GLOBAL_QUERY_NOTICE without caching it.
    /// </summary>
    private void HandQueryNoticeEvent(JsonMessage jsonMsg) {
        if (jsonMsg != null) {
            SC_CMD_GAME_MESSAGE msg = jsonMsg.Parse<SC_CMD_GAME_MESSAGE>();
            SC_CMD_QUERY_NOTICE queryNotice = JsonUtility.FromJson<SC_CMD_QUERY_NOTICE>(msg.body.privatedata);
            EventArgs_GameMessage gameMsg = new EventArgs_GameMessage();
            gameMsg.mEventID = GlobalEventDef.EVENT_GLOBAL_QUERY_NOTICE;
            gameMsg.mQueryNotice = queryNotice;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, gameMsg);
        }
        else {
            Debug.LogError("Scene Info JsonMessage New Failed !!!");
        }
    }
}
