/*
 * Opens and closes the create-room window, which lists the player's games and keeps one rule panel
 * per game. OpenCreateRoom rebuilds those panels from prefabs under Resources, keys them by game
 * ID in mRuleConfigDic and shows the first game's panel. Picking a game in the list arrives as
 * EVENT_GLOBAL_RULEITEM_SELECT and swaps which panel is visible. Closing calls Clear on every
 * panel and hides the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using System;
using DG.Tweening;

public class UILobbyCreateRoom : MonoBehaviour
{
#pragma warning disable 649
    [SerializeField]
    UILobbyRecordRuleSelect mLobbyRuleSelect = null;
    [SerializeField]
    GameObject          mCreateRuleRoot = null;
    [SerializeField]
    Button              mCloseButton = null;
#pragma warning restore 649
    /// <summary>
    /// Game ID to instantiated rule panel. Only games whose prefab loaded are present, and each
    /// value is expected to carry a UILobbyCreateRoomConfig because it is fetched with GetComponent
    /// and used without a check.
    /// </summary>
    private Dictionary<string, GameObject> mRuleConfigDic = new Dictionary<string, GameObject>();
    private GameDefineInfo           mGameDefineInfo;

    void Start ()
    {
    }

    void OnDestroy()
    {
        mLobbyRuleSelect = null;
        mCreateRuleRoot = null;
        mCloseButton = null;
        mRuleConfigDic = null;
    }

    void OnEnable()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_RULEITEM_SELECT, HandleRuleItemSelectEvent );
        mCloseButton.onClick.AddListener(HandleCloseEvent);
    }

    void OnDisable()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_RULEITEM_SELECT, HandleRuleItemSelectEvent);
        }
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
    }

    public GameObject  LoadCreateRoomRule( string strGameID )
    {
        // For game ID "abc" this loads "CreateRule/CreateRoomRule_abc"; the result is null when
        // nothing is at that path.
        GameObject   goRule = Resources.Load("CreateRule/CreateRoomRule_"+ strGameID, typeof(GameObject)) as GameObject;
        return goRule;
    }

    public void OpenCreateRoom()
    {
        // 取得SERVER DATA
        ActorInfo         stActorInfo = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();
        // Without actor info nothing is rebuilt and the window is not shown.
        if (stActorInfo == null)
            return;

        // 刷新玩法列表
        if (mLobbyRuleSelect != null)
        {
            mLobbyRuleSelect.SetDisplay(stActorInfo.mGameList);
        }

        // 清除创建房间规则list
        for (int i = 0; i < mCreateRuleRoot.transform.childCount; ++i)
            GameObject.Destroy(mCreateRuleRoot.transform.GetChild(i).gameObject);
        // Destroy only queues the old panels for removal at the end of the frame, so the
        // dictionary is emptied here to stop later lookups reaching them.
        mRuleConfigDic.Clear();     

        // 创建新的创建房间规则list
        for (int i = 0; i < stActorInfo.mGameList.Count; ++i)
        {
            string      strGameID = stActorInfo.mGameList[i].gameid;

            GameObject   goRule = LoadCreateRoomRule(strGameID);
            if (goRule != null)
            {
                GameObject   goCreateRule = (GameObject)GameObject.Instantiate(goRule);
                if( goCreateRule != null)
                {
                    // Setting transform.parent keeps the world transform, so local position and
                    // scale are reset after it.
                    goCreateRule.transform.parent = mCreateRuleRoot.transform;
                    goCreateRule.transform.localPosition = Vector3.zero;
                    goCreateRule.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
                goCreateRule.SetActive(false);
                // Dictionary.Add throws if the same game ID appears twice in mGameList.
                mRuleConfigDic.Add(strGameID, goCreateRule);
            }
            else
            {
                Debug.LogError(stActorInfo.mGameList[i].name + "CreateRoomRule is not finish!!!!");
            }
        }

        // Only loaded prefabs are in the dictionary, so a first game without one shows no panel.
        if (stActorInfo.mGameList != null && stActorInfo.mGameList.Count > 0 && mRuleConfigDic.ContainsKey(stActorInfo.mGameList[0].gameid))
        {
            string strGameID = stActorInfo.mGameList[0].gameid;
            mRuleConfigDic[strGameID].GetComponent<UILobbyCreateRoomConfig>().SetDisplay(strGameID);
            mRuleConfigDic[strGameID].SetActive(true);
        }
        
        this.gameObject.SetActive(true);
    }

//---------------------event----------------------
    // rule select
    void HandleRuleItemSelectEvent(int iEventID, System.Object args)
    {
        // Every list item is unselected before the clicked one is marked, so only one stays
        // selected.
        EventArgs_RuleItemSelect stEventArgs = (EventArgs_RuleItemSelect)args;

        if (mLobbyRuleSelect != null)
        {
            mLobbyRuleSelect.UnSelectAll();
        }

        string          strSelectGameID = null;

        UILobbyRuleItem  clickItem = stEventArgs.mLobbyRuleItem;
        if (clickItem != null)
        {
            clickItem.Selected();
            strSelectGameID = clickItem.GetGameInfo().gameid;
        }

        // All panels are hidden first, and SetDisplay re-activates only the chosen one; an unknown
        // or null ID leaves every panel hidden and logs an error.
        foreach (KeyValuePair<string, GameObject> pair in mRuleConfigDic)
        {
            pair.Value.SetActive(false);
        }

        if (strSelectGameID != null && mRuleConfigDic.ContainsKey(strSelectGameID))
        {
            mRuleConfigDic[strSelectGameID].GetComponent<UILobbyCreateRoomConfig>().SetDisplay(strSelectGameID);
        }
        else
        {
            Debug.LogError("strSelectGameID : " + strSelectGameID + " is error!!!");
        }
    }

    //-------------------------click--------------------
    void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON_CLOSE");
        foreach (KeyValuePair<string, GameObject> pair in mRuleConfigDic)
        {
            // Panels are only cleared, not removed; they stay in the dictionary until the next
            // OpenCreateRoom rebuilds it.
            pair.Value.GetComponent<UILobbyCreateRoomConfig>().Clear();
        }

        this.gameObject.SetActive(false);
    }
}
