/*
 * Carries two flags; UITableRule shows its offline object when bOffLine is true.
 */
using UnityEngine;

public struct EventArgs_Offline
{
    public bool bOffLine;

    public bool bOpenComfirm;
}
