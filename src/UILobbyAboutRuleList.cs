/*
 * Builds the selectable game list for the About panel. SetDisplay destroys the old rows and
 * creates one row for each game in the actor's list. It wires each row's click to
 * HandleOnCellClick, marks the first row selected and reports that row at once through
 * onListItemClick. A click highlights every row whose game ID equals the clicked row's, clears the
 * rest, then passes the clicked object on to onListItemClick.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILobbyAboutRuleList : MonoBehaviour {

    [SerializeField]
    private GameObject mRoot;

    [SerializeField]
    private GameObject mItemPrefab;

    public delegate void OnListItemClick(GameObject obj);
    public OnListItemClick onListItemClick;
    /// <summary>
    /// Holds the rows SetDisplay created, for selection updates and for unhooking in OnDestroy.
    /// </summary>
    private List<GameObject> mCellList = new List<GameObject>();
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
        onListItemClick = null;
        mRoot = null;
        mItemPrefab = null;
        for (int i = 0; i < mCellList.Count; i++)
        {
            mCellList[i].GetComponent<UILobbyAboutRuleItem>().onCellClick -= HandleOnCellClick;
            mCellList[i] = null;
        }
        mCellList = null;
    }

    public void SetDisplay()
    {
        //1.先移除旧的items
        for (int i = 0; i < mRoot.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed while this
            // loop runs.
            GameObject.Destroy(mRoot.transform.GetChild(i).gameObject);
        }
        mCellList.Clear();
        ActorInfo actorInfo = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();
        // Old rows are already gone by this check, so missing actor info leaves an empty list.
        if (actorInfo == null)
        {
            return;
        }
        for (int i = 0; i < actorInfo.mGameList.Count; i++)
        {
            GameObject item = GameObject.Instantiate(mItemPrefab) as GameObject;
            if (item != null)
            {
                item.transform.parent = mRoot.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                UILobbyAboutRuleItem itemScript = item.GetComponent<UILobbyAboutRuleItem>();
                if (itemScript != null)
                {
                    // A fresh instance has no handler yet, so the removal does nothing and exactly
                    // one subscription remains.
                    itemScript.onCellClick -= HandleOnCellClick;
                    itemScript.onCellClick += HandleOnCellClick;
                    itemScript.SetGameID(actorInfo.mGameList[i].gameid);
                    // The first row is reported during the build itself, so a subscriber must
                    // attach before SetDisplay. An empty game list reports nothing.
                    if (i == 0)
                    {
                        itemScript.Selected();
                        if (onListItemClick != null)
                        {
                            onListItemClick(item);
                        }
                    }
                    else
                    {
                        itemScript.UnSelected();
                    }
                    itemScript.SetDisplay(actorInfo.mGameList[i].name);
                }
                mCellList.Add(item);
            }
        }
    }
    #endregion

    #region //UI 响应事件

    private void HandleOnCellClick(GameObject obj)
    {

        UILobbyAboutRuleItem item = obj.GetComponent<UILobbyAboutRuleItem>();
        if (item != null)
        {
            for (int i = 0; i < mCellList.Count; i++)
            {
                UILobbyAboutRuleItem ruleItem = mCellList[i].GetComponent<UILobbyAboutRuleItem>();
                if (ruleItem != null)
                {
                    // Rows are matched by game ID, not by object, so two rows sharing an ID would
                    // both be highlighted.
                    if (ruleItem.GetGameID().Equals(item.GetGameID()))
                    {
                        ruleItem.Selected();
                    }
                    else
                    {
                        ruleItem.UnSelected();
                    }
                }
            }
        }
        // The click is passed on even when the object has no row component.
        if (onListItemClick != null)
        {
            onListItemClick(obj);
        }
    }

    #endregion
}
