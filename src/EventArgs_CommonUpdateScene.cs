/*
 * Carries the current turn number and total game count as one event argument value.
 */
using UnityEngine;

public struct EventArgs_CommonUpdateScene
{
    public int iCurTurn;

    public int iTotalGameCount;
}
