/*
 * Serializable table and row classes for the JSON data tables; each table type closes DataTable
 * over its row type.
 */
using System;
using System.Collections.Generic;

namespace LMGame
{
    [Serializable]
    public class DataTable<TItem>
    {
        /// <summary>
        /// GameRes.LoadData fills this through JsonUtility, so the key in each data file must match
        /// this field name exactly, and every row field must match its JSON key too.
        /// </summary>
        public List<TItem> mDataList;
    }

    [Serializable]
    public class ChatCommonItem
    {
        public int mID;
        public int mGameID;
        public int mLocID;
    }

    [Serializable]
    public class ChatCommon : DataTable<ChatCommonItem> { }

    [Serializable]
    public class ChatEmojItem
    {
        public int mID;
        public int mGameID;
        public string mEmojName;
    }

    [Serializable]
    public class ChatEmoj : DataTable<ChatEmojItem> { }

    [Serializable]
    public class AboutRuleItem
    {
        public int mID;
        public int mContentID;
    }

    [Serializable]
    public class AboutRule : DataTable<AboutRuleItem> { }

    [Serializable]
    public class LocalizationItem
    {
        public int mID;
        public string mLanguage;
    }

    [Serializable]
    public class Localization : DataTable<LocalizationItem> { }

    [Serializable]
    public class LanguageItem
    {
        public int mID;
        public string mValue;
    }

    [Serializable]
    public class Language : DataTable<LanguageItem> { }

    [Serializable]
    public class RuleNameItem { }
}
