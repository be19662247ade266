/*
 * Wraps one SC_CMD_QUERY_GAMECONFIG command as a value for event arguments.
 */
using UnityEngine;

public struct EventArgs_QueryGameConfig
{
    public ClientProto.SC_CMD_QUERY_GAMECONFIG mQueryGameConfigRes;
}
