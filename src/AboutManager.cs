/*
 * Loads the "AboutRule" data table through the GameRes singleton and indexes its rows by mID, so
 * rows can be fetched by id or listed. Init must run first; before that both getters see an empty
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class AboutManager : LMMonoSingleton<AboutManager>
{
    private Dictionary<int, LMGame.AboutRuleItem> mAboutRuleItemDic = new Dictionary<int, LMGame.AboutRuleItem>();

    public void Init()
    {
        LMMonoSingleton<GameRes>.GetInstance().LoadData<LMGame.AboutRule, LMGame.AboutRuleItem>("AboutRule", false, true);
        List<LMGame.AboutRuleItem> pDataTable = LMMonoSingleton<GameRes>.GetInstance().GetData<LMGame.AboutRuleItem>();
        if (pDataTable != null)
        {
            for (int i = 0; i < pDataTable.Count; ++i)
            {
                // The indexer is used instead of Add, so a repeated mID keeps the later row rather
                // than throwing.
                mAboutRuleItemDic[pDataTable[i].mID] = pDataTable[i];
            }
        }
    }

    public LMGame.AboutRuleItem GetAboutRuleItem(int iID)
    {
        if (mAboutRuleItemDic.ContainsKey(iID) == true)
        {
            return mAboutRuleItemDic[iID];
        }

        return null;
    }

    public List<LMGame.AboutRuleItem> GetAboutRuleItemList()
    {
        // A new list is built on each call, so callers may change it without touching the
        // dictionary.
        return new List<LMGame.AboutRuleItem>(mAboutRuleItemDic.Values);
    }

}
