/*
 * Carries the ready player's user id, which UITableRule compares with the local user's.
 */
using UnityEngine;

public struct EventArgs_GameReady
{
    public string mUserid;
}
