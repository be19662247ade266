/*
 * Loads the localization table, then, for each row, the language table named in its mLanguage
 * field, storing the rows under the row's mID as an enLocalization. GetText searches the list for
 * the current language by string ID. GetLanguage always returns KEY_CN, so only that language's
 * list is consulted.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocManager : LMMonoSingleton<LocManager> {

    private Dictionary<enLocalization, LMGame.LocalizationItem> mLocDic = new Dictionary<enLocalization, LMGame.LocalizationItem>();
    private Dictionary<enLocalization, List<LMGame.LanguageItem>> mLanguageDic = new Dictionary<enLocalization, List<LMGame.LanguageItem>>();

    public void Init() {
        LMMonoSingleton<GameRes>.GetInstance().LoadData<LMGame.Localization, LMGame.LocalizationItem>("Localization", false, true);
        List<LMGame.LocalizationItem> localizationList = LMMonoSingleton<GameRes>.GetInstance().GetData<LMGame.LocalizationItem>();
        if (null != localizationList) {
            for (int i = 0; i < localizationList.Count; ++i) {
                // The row is stored even if its language table fails to load. GetText then returns
                // null for that language.
                mLocDic[(enLocalization)localizationList[i].mID] = localizationList[i];
                if (LMMonoSingleton<GameRes>.GetInstance().LoadData<LMGame.Language, LMGame.LanguageItem>(localizationList[i].mLanguage, false, true)) {
                    // Reads the rows of the language table loaded on the previous line.
                    List<LMGame.LanguageItem> languageList = LMMonoSingleton<GameRes>.GetInstance().GetData<LMGame.LanguageItem>();
                    if (null != languageList) {
                        mLanguageDic[(enLocalization)localizationList[i].mID] = languageList;
                    }
                }
            }
        }
    }

    public List<LMGame.LocalizationItem> GetAllLanguageList() {

        List<LMGame.LocalizationItem> list = new List<LMGame.LocalizationItem>(mLocDic.Values);
        return list;
    }

    /// <summary>
    /// Linear search that returns the first entry whose mID equals the enum value. Returns null
    /// when the language or the ID is missing.
    /// </summary>
    public string GetText(enLanguage type) {
        string strValue = null;
        enLocalization ll = GetLanguage();
        if (mLanguageDic.ContainsKey(ll)) {
            List<LMGame.LanguageItem> list = mLanguageDic[ll];
            if (null != list) {
                for (int i = 0; i < list.Count; ++i) {
                    if (list[i].mID == (int)type) {
                        strValue = list[i].mValue;
                        break;
                    }
                }
            }
        }
        return strValue;
    }

    public enLocalization GetLanguage() {
        return enLocalization.KEY_CN;
    }
}
