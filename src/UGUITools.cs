/*
 * Keeps one static stack of UI panels that are instantiated from Resources prefabs under the scene
 * object named "UIRoot". Push stacks a new panel so its Canvas sorts one above the current top.
 * Pop destroys the top panel. The stack is shared by every caller, so Pop removes whatever was
 * pushed last. LoadPrefab only loads the prefab; it neither instantiates nor stacks it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UGUITools
{
    static public string S_MESSAGEBOX = "StaticUI/MessageBox";

    /// <summary>
    /// Holds only objects that Push placed under UIRoot; the last element is the topmost panel.
    /// </summary>
    static private List<GameObject> mUIStack = new List<GameObject>();

    static public void Pop()
    {
        // On an empty stack, Pop does nothing.
        if (mUIStack.Count > 0)
        {
            GameObject.Destroy(mUIStack[mUIStack.Count - 1]);
            mUIStack.RemoveAt(mUIStack.Count - 1);
        }
    }

    static public GameObject Push(string strPath)
    {
        GameObject gameObject = null;

        GameObject pGameObj = Resources.Load(strPath) as GameObject;
        if (pGameObj != null)
        {
            gameObject = GameObject.Instantiate(pGameObj);

            if (gameObject != null)
            {
                GameObject rootObject = GameObject.Find("UIRoot");
                if (rootObject != null)
                {
                    gameObject.transform.parent = rootObject.transform;
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = new Vector3(1, 1, 1);

                    // This is the base order, used when the stack is empty or the top panel has no
                    // Canvas. The first panel therefore gets 101, and a panel pushed over a top at
                    // 101 gets 102.
                    int orderNo = 100;

                    if (mUIStack.Count > 0)
                    {
                        Canvas cavans = mUIStack[mUIStack.Count - 1].GetComponent<Canvas>();
                        if (cavans != null)
                        {
                            orderNo = cavans.sortingOrder;
                        }
                    }

                    gameObject.SetActive(true);

                    Canvas newCavans = gameObject.GetComponent<Canvas>();
                    if (newCavans != null)
                    {
                        newCavans.sortingOrder = orderNo + 1;
                    }

                    mUIStack.Add(gameObject);
                }
                else
                {
                    // The instance still exists and is returned, but it is neither parented nor
                    // stacked, so Pop will never remove it.
                    Debug.LogError("UIRoot not found !!!!");
                }
            }
        }
        else
        {
            Debug.LogError(strPath + " not found !!!!");
        }

        return gameObject;
    }

    static public GameObject LoadPrefab(string strPath)
    {
        GameObject pGameObj = Resources.Load(strPath) as GameObject;
        return pGameObj;
    }

}
