/*
 * Builds the preset-phrase list. SetData destroys the root's previous children, instantiates one
 * prefab per phrase under the root, hands each prefab its phrase and then sizes the root to fit.
 * mCellList tracks the rows created by the latest call.
 */
using UnityEngine;
using System.Collections.Generic;
using LMGame;

public class UITableChatCommon : MonoBehaviour
{
    [SerializeField]
    private GameObject mCommonItemPrefab = null;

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
        mCommonItemPrefab = null;
        mRoot = null;
        for (int i = 0; i < mCellList.Count; i++)
        {
            mCellList[i] = null;
        }
        mCellList = null;
    }

    public void SetData(List<ChatCommonItem> commonList)
    {
        // clear old
        for (int i = 0; i < mRoot.transform.childCount; i++)
        {
            Destroy(mRoot.transform.GetChild(i).gameObject);
        }
        mCellList.Clear();

        for (int i = 0; i < commonList.Count; i++)
        {
            GameObject newObj = (GameObject)Instantiate(mCommonItemPrefab);
            if (newObj != null)
            {
                // Assigning parent keeps the world transform, so the local position and scale are
                // reset to put the row at the root's origin at unit scale.
                newObj.transform.parent = mRoot.transform;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localScale = new Vector3(1, 1, 1);

                UITableChatCommonItem curTableChatCommonItem = newObj.GetComponent<UITableChatCommonItem>();
                if (null != curTableChatCommonItem)
                {
                    curTableChatCommonItem.SetDisplay(commonList[i]);
                }

                mCellList.Add(newObj);
            }
        }

        // 计算高度
        RectTransform curRT = mRoot.GetComponent<RectTransform>();
        // The height is 54 units per row, so 6 phrases give 324; the width delta stays zero.
        curRT.sizeDelta = new Vector2(0.0f, 54f * mCellList.Count);
    }

    public void SetDisplay(bool bShow)
    {
        this.gameObject.SetActive(bShow);
    }
}
