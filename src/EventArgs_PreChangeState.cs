/*
 * Carries a state name string as a single-field event argument value.
 */
using UnityEngine;

public struct EventArgs_PreChangeState
{
    public string strStateName;
}
