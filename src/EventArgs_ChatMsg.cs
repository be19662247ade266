/*
 * Struct wrapping one chat command, shaped for the args object of an event callback.
 */
using UnityEngine;

public struct EventArgs_ChatMsg
{
    public ClientProto.SC_CMD_CHAT mChatMsg;
}
