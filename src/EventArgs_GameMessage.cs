/*
 * Bundles one game event for handlers: mEventID identifies it, and the other fields hold the
 * possible command bodies, a chair id, an error text and a JsonMessage. UITableRule passes it
 * unchanged to the table's ProcessGameMessage.
 */
using UnityEngine;

public struct EventArgs_GameMessage
{
    public GlobalEventDef mEventID;

    public Poker13zProto.SC_CMD_SENDCARD mSendCard;

    public Poker13zProto.SC_CMD_SHOWCARD mShowCard;

    public Poker13zProto.SC_CMD_COMPARE mComareCard;

    public Poker13zProto.SC_CMD_ONE_KEY_BAIPAI mOneKeyBaiPai;

    public Poker13zProto.SC_CMD_CHECK_BAIPAI mCheckBaiPai;

    public Poker13zProto.SC_CMD_MATCH_CARDS mMatchCard;

    public Poker13zProto.SC_CMD_GAME_OVER_body mGameOver;

    public Poker13zProto.SC_CMD_GAME_SCENE_INFO mSceneInfo;

    public Poker13zProto.SC_CMD_QUERY_NOTICE mQueryNotice;

    public int mDaoshuiChairID;

    public string mPutCardError;

    public JsonMessage message;
}
