/*
 * Shows one game's About rule text: the ID is parsed to find a rule entry, the localized string
 * for that entry's content ID fills mContentText, and mRoot takes the text's preferred height.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbyAboutContent_lpmj : UILobbyAboutContent
{

    #region //评级持有的对象
    [SerializeField]
    private Text mContentText;

    [SerializeField]
    private GameObject mRoot;

    #endregion

    #region //成员函数

    void Start()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        mContentText = null;
        mRoot = null;
    }

    public override void SetDisplay(bool bShow,string strID)
    {
        if (bShow)
        {
            // Only the show path parses the ID. A non-numeric ID makes int.Parse throw, while
            // hiding with string.Empty is fine.
            int resID = int.Parse(strID);

            //规则配置对象
            LMGame.AboutRuleItem ruleItem = LMMonoSingleton<AboutManager>.GetInstance().GetAboutRuleItem(resID);
            if (ruleItem != null)
            {
                string contentStr = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)ruleItem.mContentID);
                mContentText.text = contentStr;
            }
            RectTransform rectTran = mRoot.GetComponent<RectTransform>();
            rectTran.sizeDelta = new Vector2(0f, mContentText.preferredHeight);
        }
        this.gameObject.SetActive(bShow);
    }

    #endregion

}
