/*
 * One row of the About rule list. It holds a game ID, shows the game's name and a selection
 * highlight, and passes its button's clicks to onCellClick along with its own GameObject. The
 * Button is fetched in Start, or in OnEnable if that runs first. The click listener is attached in
 * OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UILobbyAboutRuleItem : MonoBehaviour
{
    #region //成员持有的对象
    [SerializeField]
    private Text mGameNameText;

    [SerializeField]
    private Image mSelectedImage;

    public delegate void OnCellClick(GameObject obj);
    public OnCellClick onCellClick;
    private Button mButton;
    /// <summary>
    /// Stays empty until SetGameID is called. The list compares rows by this value to decide the
    /// highlight.
    /// </summary>
    private string mGameID = string.Empty;
    #endregion

    #region //成员函数

    void Start()
    {
        mButton = this.GetComponent<Button>();
    }

    void OnEnable()
    {
        // On an active object OnEnable runs before Start, so mButton would still be null here the
        // first time.
        if (mButton == null)
        {
            mButton = this.GetComponent<Button>();
        }
        mButton.onClick.AddListener(HandleItemClickEvent);
    }

    void OnDisable()
    {
        mButton.onClick.RemoveListener(HandleItemClickEvent);
    }

    void OnDestroy()
    {
        onCellClick = null;
        mGameNameText = null;
        mSelectedImage = null;
    }

    /// <summary>
    /// 设置游戏id
    /// </summary>
    /// <param name="strGameID">Game ID.</param>
    public void SetGameID(string strGameID)
    {
        mGameID = strGameID;
    }

    public string GetGameID()
    {
        return mGameID;
    }
    //选中
    public void Selected()
    {
        mSelectedImage.gameObject.SetActive(true);
    }
    //非选中
    public void UnSelected()
    {
        mSelectedImage.gameObject.SetActive(false);
    }

    #endregion

    #region//设置数据到UI
    public void SetDisplay(string strContent)
    {
        mGameNameText.text = strContent;
    }
    #endregion

    #region //UI 响应事件

    /// <summary>
    /// Passing the row's GameObject lets listeners read its game ID through GetGameID.
    /// </summary>
    private void HandleItemClickEvent()
    {
        if (onCellClick != null)
        {
            onCellClick(this.gameObject);
        }
    }
    #endregion
}
