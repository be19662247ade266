/*
 * Carries a UILobbyRuleItem reference as a single-field event argument value.
 */
using UnityEngine;

public struct EventArgs_RuleItemSelect
{
    public UILobbyRuleItem mLobbyRuleItem;
}
