/*
 * Builds the game-record panel, with one rule-select list entry and one record-config instance per
 * game in the current actor's game list. SetDisplay loads each game's prefab from Resources,
 * parents it over mRuleRoot, hides it and stores it by gameid, then shows only the first game's
 * config. When event 101 reports a rule item click, the handler moves the selection to that item,
 * hides every config and calls SetDisplay on the chosen one, which activates it. At most one
 * config is therefore active at a time.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class UILobbyRecord : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private UILobbyRecordRuleSelect mUILobbyRecordRuleSelect;

    [SerializeField]
    private GameObject mRuleRoot;

    /// <summary>
    /// Config instances keyed by gameid, rebuilt on every SetDisplay.
    /// </summary>
    private Dictionary<string, GameObject> mRuleConfigDic = new Dictionary<string, GameObject>();
    // Use this for initialization
    void Start ()
    {
	
	}

    private void OnEnable()
    {
        GlobalEventNotify gen = LMMonoSingleton<GlobalEventNotify>.GetInstance();
        gen.SubscribeEvent(101, HandleRuleItemSelectEvent);

        mCloseButton.onClick.AddListener(HandleCloseEvent);
    }

    private void OnDisable()
    {
        // Unlike OnEnable, this uses GetInstanceWithoutCreate and unsubscribes only when that call
        // returns an instance.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(101, HandleRuleItemSelectEvent);
        }
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
    }

    private void OnDestroy()
    {
        mCloseButton = null;
        mUILobbyRecordRuleSelect = null;
        mRuleRoot = null;
        mRuleConfigDic = null;
    }

    /// <summary>
    /// Loads the prefab at Resources path Record/Record_ plus the id, so gameid X maps to
    /// Record/Record_X; returns null when no asset is found there or the asset is not a GameObject.
    /// </summary>
    private GameObject LoadRecordRule(string strGameID)
    {
        Object tObj = Resources.Load("Record/Record_" + strGameID, typeof(GameObject));
        GameObject record = tObj as GameObject;
        return record;
    }

    public void SetDisplay()
    {
        ActorInfo info = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();
        // With no actor info, the previous rule list and configs are left as they were and the
        // panel is simply shown.
        if (info != null)
        {
            //设定RuleSelect的显示
            if (mUILobbyRecordRuleSelect != null)
            {
                mUILobbyRecordRuleSelect.SetDisplay(info.mGameList);
            }

            //先把Record root父节点下所有子节点删掉
            for (int i = 0; i < mRuleRoot.transform.childCount; i++)
            {
                Destroy(mRuleRoot.transform.GetChild(i).gameObject);
            }

            mRuleConfigDic.Clear();
            for (int i = 0; i < info.mGameList.Count; i++)
            {
                string strGameID = info.mGameList[i].gameid;
                GameObject prefab_recordConfig = LoadRecordRule(strGameID);
                if (prefab_recordConfig != null)
                {
                    GameObject goCon = GameObject.Instantiate(prefab_recordConfig);
                    if (goCon != null)
                    {
                        goCon.transform.parent = mRuleRoot.transform;
                        goCon.transform.localPosition = Vector3.zero;
                        goCon.transform.localScale = new Vector3(1, 1, 1);
                        // Stretching the anchors to 0..1 with a zero sizeDelta makes the config
                        // fill mRuleRoot exactly; the prefab root must carry an Image component
                        // for these calls.
                        goCon.GetComponent<Image>().rectTransform.anchorMin = new Vector2(0.0f, 0.0f);
                        goCon.GetComponent<Image>().rectTransform.anchorMax = new Vector2(1.0f, 1.0f);
                        goCon.GetComponent<Image>().rectTransform.pivot = new Vector2(0.5f, 0.5f);
                        goCon.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
                    }
                    goCon.SetActive(false);
                    // If a gameid appears twice in mGameList, Add throws here on the second copy.
                    mRuleConfigDic.Add(strGameID, goCon);
                }
                else
                {
                    // A game with no prefab is logged and skipped, so it still gets a list entry,
                    // but selecting it later logs an error and shows no config.
                    Debug.LogError(info.mGameList[i].name + " Rule is not finish!!!!");
                }
            }
            // The first game is shown by default, matching the list entry that
            // UILobbyRecordRuleSelect marks selected at index 0.
            if (info.mGameList != null &&
                info.mGameList.Count > 0 &&
                mRuleConfigDic.ContainsKey(info.mGameList[0].gameid))
            {
                string strGameID = info.mGameList[0].gameid;
                mRuleConfigDic[strGameID].GetComponent<UILobbyRecordConfig>().SetDisplay(strGameID);
                mRuleConfigDic[strGameID].SetActive(true);
            }
        }
        this.gameObject.SetActive(true);
    }

    #region 事件函数
    private void HandleRuleItemSelectEvent(int iEventID, object args)
    {
        EventArgs_RuleItemSelect eargs = (EventArgs_RuleItemSelect)args;
        if (mUILobbyRecordRuleSelect != null)
        {
            mUILobbyRecordRuleSelect.UnSelectAll();
        }

        string strSelectGameID = null;
        UILobbyRuleItem rulItem = eargs.mLobbyRuleItem;
        if (rulItem != null)
        {
            rulItem.Selected();
            strSelectGameID = rulItem.GetGameInfo().gameid;
        }

        //重新显示具体规则的规则文本
        foreach(KeyValuePair<string, GameObject> kv in mRuleConfigDic)
        {
            kv.Value.SetActive(false);
        }
        if (strSelectGameID != null &&
            mRuleConfigDic.ContainsKey(strSelectGameID))
        {
            mRuleConfigDic[strSelectGameID].GetComponent<UILobbyRecordConfig>().SetDisplay(strSelectGameID);
        }
        else
        {
            Debug.LogError("strSelectGameID : " + strSelectGameID + " is error!!!");
        }
    }

    private void HandleCloseEvent()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON_CLOSE");

        this.gameObject.SetActive(false);
    }
    #endregion
}
