/*
 * Runs the lobby About panel. SetDisplay rebuilds one hidden rule-content object for each game in
 * the actor's game list under mRoot, keyed by game ID, then refreshes the rule list and shows the
 * panel. A click on a list item hides every content object through
 * UILobbyAboutContent.SetDisplay(false) and then shows the one whose key matches the item's game
 * ID. The close button's listener is added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UILobbyAbout : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private UILobbyAboutRuleList mLobbyAboutRuleList;

    [SerializeField]
    private GameObject mRoot;
    /// <summary>
    /// Maps a gameid to its instantiated content object. Game IDs in the list must be unique, since
    /// Dictionary.Add throws on a repeated key.
    /// </summary>
    private Dictionary<string, GameObject> mAboutConentDic = new Dictionary<string, GameObject>();
    #region //成员函数

    void Start()
    {
    }

    void OnEnable()
    {
        mCloseButton.onClick.AddListener(HandleCloseEvent);
    }

    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
    }

    void OnDestroy()
    {
        mCloseButton = null;
        mLobbyAboutRuleList.onListItemClick -= HandleListItemClick;
        mLobbyAboutRuleList = null;
        mRoot = null;
        mAboutConentDic.Clear();
        mAboutConentDic = null;
    }

    public void SetDisplay()
    {
        // Content is built before the list refreshes because the list's SetDisplay synchronously
        // reports its first item through onListItemClick, which looks up this dictionary. In the
        // reverse order the first rule would find nothing to show.
        CreateAboutTemp();
        if (mLobbyAboutRuleList != null)
        {
            // Removing before adding keeps exactly one subscription when SetDisplay is called
            // again.
            mLobbyAboutRuleList.onListItemClick -= HandleListItemClick;
            mLobbyAboutRuleList.onListItemClick += HandleListItemClick;
            mLobbyAboutRuleList.SetDisplay();
        }
        this.gameObject.SetActive(true);
    }

    public GameObject LoadRes(string strGameID)
    {
        // For gameid "3" this loads "About/AboutRuleContent_3". Resources.Load returns null when
        // no such prefab exists, and that game then gets no content entry.
        return Resources.Load("About/AboutRuleContent_" + strGameID, typeof(GameObject)) as GameObject;
    }

    private void CreateAboutTemp()
    {
        ActorInfo actorInfo = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();
        if (actorInfo == null)
        {
            return;
        }

        //清空数据
        for (int i = 0; i<mRoot.transform.childCount;i++)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // this loop and indexing by i reaches every child.
            GameObject.Destroy(mRoot.transform.GetChild(i).gameObject);
        }
        mAboutConentDic.Clear();

        for (int i = 0; i < actorInfo.mGameList.Count; i++)
        {
            GameObject resObj = LoadRes(actorInfo.mGameList[i].gameid);
            if (resObj != null)
            {
                GameObject temp = GameObject.Instantiate(resObj) as GameObject;
                if (temp != null)
                {
                    // Setting transform.parent keeps the world position, so local position and
                    // scale are reset afterward.
                    temp.transform.parent = mRoot.transform;
                    temp.transform.localPosition = Vector3.zero;
                    temp.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                //默认所有规则都不显示
                temp.SetActive(false);
                mAboutConentDic.Add(actorInfo.mGameList[i].gameid, temp);
            }
        }

    }

    #endregion

    #region //UI 响应事件

    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON_CLOSE");
        this.gameObject.SetActive(false);
    }

    private void HandleListItemClick(GameObject obj)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        //1.先所有规则都不显示
        foreach (KeyValuePair<string, GameObject> kv in mAboutConentDic)
        {
            UILobbyAboutContent temp = kv.Value.GetComponent<UILobbyAboutContent>();
            if (temp != null)
            {
                temp.SetDisplay(false,string.Empty);
            }
        }

        //2.根据游戏ID，显示对应规则
        UILobbyAboutRuleItem ruleItem = obj.GetComponent<UILobbyAboutRuleItem>();
        GameObject contentObj;
        // An item whose game had no prefab finds no entry, and every rule stays hidden.
        if (ruleItem != null && mAboutConentDic.TryGetValue(ruleItem.GetGameID(), out contentObj))
        {
            UILobbyAboutContent mActivityContent = contentObj.GetComponent<UILobbyAboutContent>();
            if (mActivityContent != null)
            {
                mActivityContent.SetDisplay(true,ruleItem.GetGameID());
            }
        }

    }

    #endregion
}
