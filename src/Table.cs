/*
 * Owns the game-specific rule objects for the current table. A static map from game id to rule
 * type is filled once. On each pre-change-state event, entering the game state creates,
 * initializes and keeps the rule for the room's gameid, and entering the home state releases every
 * rule. Other code looks up an active rule by game id or by type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Table
{
    private List<TableSubRule> mTableSubRuleList = new List<TableSubRule>();
    
    /// <summary>
    /// Shared by every Table. The Count check in the constructor keeps a second Table from adding
    /// the same keys again, which Dictionary.Add would reject with an exception.
    /// </summary>
    private static Dictionary<string, Type> s_TableSubRuleList = new Dictionary<string, Type>();

    public Table()
    {
        mTableSubRuleList.Clear();
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_PRECHANGE_STATE, OnEventPreChangeState);

        if (s_TableSubRuleList.Count == 0)
        {
            s_TableSubRuleList.Add("1", typeof(Poker13CardSubRule));
            s_TableSubRuleList.Add("2", typeof(LpmjSubRule));
            s_TableSubRuleList.Add("3", typeof(TeenPattiSubRule));
        }
    }

    /// <summary>
    /// For "CStateGame", a room whose gameid is "2" yields a new LpmjSubRule, while an id with no
    /// entry leaves the list unchanged. The new rule is kept only if its Init returns true.
    /// </summary>
    public void OnEventPreChangeState(int eventID, System.Object args) {
        EventArgs_PreChangeState msg = (EventArgs_PreChangeState)args;
        if (msg.strStateName == "CStateGame")
        {
            //根据Table判断
            ClientProto.RoomDetail detail = LobbyManager.GetInstance().GetRoomDetail();
            Type type = null;
            s_TableSubRuleList.TryGetValue(detail.gameid, out type);
            if (type != null)
            {
                TableSubRule tableSubRule = Activator.CreateInstance(type) as TableSubRule;
                if (tableSubRule == null)
                {
                    return;
                }
                if (tableSubRule.Init())
                {
                    mTableSubRuleList.Add(tableSubRule);
                }
            }
        }
        else if (msg.strStateName == "CStateHome") {
            for (int i = 0; i < mTableSubRuleList.Count; i++)
            {
                mTableSubRuleList[i].Release();
            }
            mTableSubRuleList.Clear();
        }
    }

    /// <summary>
    /// Releases every rule and unsubscribes from state changes. TableManager.OnDestroy calls this.
    /// </summary>
    public void Release() {
        for (int i = 0; i < mTableSubRuleList.Count; i++)
        {
            mTableSubRuleList[i].Release();
        }
        mTableSubRuleList.Clear();
        LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_PRECHANGE_STATE, OnEventPreChangeState);
    }

    /// <summary>
    /// Linear search that returns the first rule whose GetGameID equals gameid, or null.
    /// </summary>
    public TableSubRule GetTableSubRuleByGameID(string gameid)
    {
        for (int i = 0; i < mTableSubRuleList.Count; i++)
        {
            if (mTableSubRuleList[i].GetGameID() == gameid)
            {
                return mTableSubRuleList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first rule assignable to T, subclasses included, or null.
    /// </summary>
    public T GetTableSubRule<T>() where T : TableSubRule {
        for (int i = 0; i < mTableSubRuleList.Count; i++) {
            T tableSubRule = mTableSubRuleList[i] as T;
            if (tableSubRule != null) {
                return tableSubRule;
            }
        }
        return null;
    }
}
