/*
 * Builds the emoji grid in the same way as the phrase list: it clears the old children,
 * instantiates one prefab per emoji under the root and hands each its item. It then sizes the root
 * by rows of four. mCellList tracks the cells created by the latest call.
 */
using UnityEngine;
using System.Collections.Generic;
using LMGame;

public class UITableChatEmoj : MonoBehaviour 
{
    [SerializeField]
    private GameObject mEmojItemPrefab = null;
    [SerializeField]
    private GameObject mRoot = null;

    private List<GameObject> mCellList = new List<GameObject>();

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
        mEmojItemPrefab = null;
        mRoot = null;
        for (int i = 0; i < mCellList.Count; i++)
        {
            mCellList[i] = null;
        }
        mCellList = null;
    }

    public void SetData(List<ChatEmojItem> emojList)
    {
        // clear old
        for (int i = 0; i < mRoot.transform.childCount; i++)
        {
            Destroy(mRoot.transform.GetChild(i).gameObject);
        }
        mCellList.Clear();

        for (int i = 0; i < emojList.Count; i++)
        {
            GameObject newObj = (GameObject)Instantiate(mEmojItemPrefab);
            if (newObj != null)
            {
                // The parent assignment keeps the world transform, so the local position and scale
                // are reset to the root's origin at unit scale.
                newObj.transform.parent = mRoot.transform;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localScale = new Vector3(1, 1, 1);

                UITableChatEmojItem curTableChatEmojItem = newObj.GetComponent<UITableChatEmojItem>();
                if (null != curTableChatEmojItem)
                {
                    curTableChatEmojItem.SetDisplay(emojList[i]);
                }

                mCellList.Add(newObj);
            }
        }

        // 4个换行
        RectTransform curRT = mRoot.GetComponent<RectTransform>();
        // Rows are the count divided by 4, rounded up. For example, 9 emoji give 3 rows and a
        // height of 168, while 8 give exactly 2 rows and 112.
        int iHeight = mCellList.Count / 4;
        if (mCellList.Count % 4 > 0)
        {
            iHeight++;
        }
        curRT.sizeDelta = new Vector2(0.0f, 56f * iHeight);
    }

    public void SetDisplay(bool bShow)
    {
        this.gameObject.SetActive(bShow);
    }
}
