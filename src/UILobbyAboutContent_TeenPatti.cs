/*
 * Content view that only shows or hides its own GameObject; the ID it receives is not used.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbyAboutContent_TeenPatti : UILobbyAboutContent
{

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
    }

    public override void SetDisplay(bool bShow,string strID)
    {
        if (bShow)
        {
        }
        this.gameObject.SetActive(bShow);
    }

    #endregion
}
