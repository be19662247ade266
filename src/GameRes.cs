using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the data tables: Resources/Data/NAME is JSON of the table class (JsonUtility); GetData returns
/// the rows of the table of that row type loaded last.
/// </summary>
public class GameRes : LMMonoSingleton<GameRes>
{
    private const string s_dataPath = "Data/";
    private Dictionary<System.Type, IList> mLastData = new Dictionary<System.Type, IList>();

    public static void Init()
    {
        GetInstance();
    }

    public bool LoadData<TTable, TItem>(string strName, bool bAsync, bool bCache) where TTable : LMGame.DataTable<TItem>
    {
        mLastData.Remove(typeof(TItem));
        TextAsset textAsset = Resources.Load<TextAsset>(s_dataPath + strName);
        if (textAsset == null)
        {
            Debug.LogError("Data table : " + strName + " is not exist !!!");
            return false;
        }
        TTable table = JsonUtility.FromJson<TTable>(textAsset.text);
        mLastData[typeof(TItem)] = table.mDataList;
        return true;
    }

    public List<TItem> GetData<TItem>()
    {
        IList rows;
        return mLastData.TryGetValue(typeof(TItem), out rows) ? rows as List<TItem> : null;
    }
}
