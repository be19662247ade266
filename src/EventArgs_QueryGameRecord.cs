/*
 * Wraps one SC_CMD_QUERY_GAMERECORD command as a value for event arguments.
 */
using UnityEngine;

public struct EventArgs_QueryGameRecord
{
    public ClientProto.SC_CMD_QUERY_GAMERECORD mGameRecord;
}
