/*
 * Builds the game list for the record panel. SetDisplay destroys the old entries, instantiates one
 * UILobbyRuleItem per game under mRootObj, selects the first and fills each item with its game
 * info. UnSelectAll clears the selection on every child item before UILobbyRecord selects a
 * clicked one.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientProto;

public class UILobbyRecordRuleSelect : MonoBehaviour
{
    [SerializeField]
    private GameObject mRuleItem;
    [SerializeField]
    private GameObject mRootObj;

    private List<GameObject> mCellList = new List<GameObject>();
    // Use this for initialization
    void Start ()
    {
	
	}

    private void OnDestroy()
    {
        mRuleItem = null;
        mRootObj = null;
        for (int i = 0; i < mCellList.Count; i++)
        {
            mCellList[i] = null;
        }
        mCellList = null;
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    private void Reset()
    {
        for (int i = mRootObj.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mRootObj.transform.GetChild(i).gameObject);
        }
    }

    public void UnSelectAll()
    {
        // This walks the transform children rather than mCellList, so items still awaiting
        // destruction after Reset are also unselected.
        for  (int i = 0; i < mRootObj.transform.childCount; i++)
        {
            UILobbyRuleItem li = mRootObj.transform.GetChild(i).GetComponent<UILobbyRuleItem>();
            if (li != null)
            {
                li.UnSelected();
            }
        }
    }

    public void SetDisplay(List<GameDefineInfo> gameList)
    {
        Reset();

        mCellList.Clear();

        // With an empty game list, nothing is created and no item is selected.
        for (int i = 0; i < gameList.Count; i++)
        {
            //生成list item
            GameObject goItem = GameObject.Instantiate(mRuleItem);
            if (goItem != null)
            {
                goItem.transform.parent = mRootObj.transform;
                goItem.transform.localPosition = Vector3.zero;
                goItem.transform.localScale = new Vector3(1, 1, 1);
                UILobbyRuleItem li = goItem.GetComponent<UILobbyRuleItem>();
                if (li != null)
                {
                    //默认第一项选中
                    if (i == 0)
                    {
                        // Index 0 starts selected, matching the config that UILobbyRecord shows
                        // first.
                        li.Selected();
                    }
                    else
                    {
                        li.UnSelected();
                    }
                    // The selection state is set before the game info is applied.
                    li.SetDisplay(gameList[i]);
                }
                mCellList.Add(goItem);
            }
        }
    }
}
