/*
 * Wraps one SC_CMD_NOTIFY_CURROOM body as a value for event arguments.
 */
using UnityEngine;

public struct EventArgs_NotifyCurRoom
{
    public ClientProto.SC_CMD_NOTIFY_CURROOM_body mBody;
}
