/*
 * Holds one played game's record and draws it into a row. RecordItemData carries the room, the
 * time, per-player names and scores as parallel string lists, and the win flag.
 * UILobbyRecordItem.SetDisplay copies these into its text fields, shows as many name and score
 * slots as there are entries, and hides the rest.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 一个用于包装从服务器上得到的具体游戏信息的类
/// </summary>
public class RecordItemData
{
    /// <summary>
    /// 1-based position as text, set by the record configs.
    /// </summary>
    public string mIndex;
    public string mRoomID;      //房间号
    public string mDate;        //yyyy-mm-dd hh:mm:ss
    public List<string> mPlayerNameList;    //玩家名字
    public List<string> mPlayerScoreList;  //玩家分数
    public bool mIsWon;         //是否获胜
    public bool mIsMaster;      //是否是房主

    public RecordItemData()
    {

    }
}

/// <summary>
/// 一个显示具体游戏信息的组件
/// </summary>
public class UILobbyRecordItem : MonoBehaviour
{
    /// <summary>
    /// The player name and score slot arrays are independent, and each loop uses its own array's
    /// length.
    /// </summary>
    [SerializeField]
    private Text mIndexText;
    [SerializeField]
    private Text mRoomIDText;        //房间号
    [SerializeField]
    private Text mDateText;          //yyyy-mm-dd hh:mm:ss
    [SerializeField]
    private Text[] mPlayerNameText;  //玩家名字
    [SerializeField]
    private Text[] mPlayerScoreText; //玩家分数
    [SerializeField]
    private Text mSuccessText;       //胜利文本
    [SerializeField]
    private Text mFailedText;        //失败文本

    // Use this for initialization
    void Start ()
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
        mIndexText = null;
        mRoomIDText = null;        //房间号
        mDateText = null;          //yyyy-mm-dd hh:mm:ss
        mPlayerNameText = null;  //玩家名字
        mPlayerScoreText = null; //玩家分数
        mSuccessText = null;       //胜利文本
        mFailedText = null;        //失败文本
    }

    #region 外部函数
    public void SetDisplay(RecordItemData data)
    {
        // A null record leaves every field as it was.
        if (data != null)
        {
            if (mIndexText != null)
            {
                mIndexText.text = data.mIndex;
            }
            if (mRoomIDText != null)
            {
                mRoomIDText.text = "Room ID : " + data.mRoomID;
            }
            if (mDateText != null)
            {
                mDateText.text = data.mDate;
            }

            //显示玩家名称
            for (int i = 0; i < mPlayerNameText.Length; i++)
            {
                // Slots beyond the entry count are hidden; with 4 slots and 3 players, slot 3 is
                // hidden.
                if (i < data.mPlayerNameList.Count)
                {
                    mPlayerNameText[i].text = data.mPlayerNameList[i];
                    mPlayerNameText[i].gameObject.SetActive(true);
                    // The actor info is fetched once per shown name and must be non-null, because
                    // its mDisplayName is read directly.
                    ActorInfo info = LMMonoSingleton<ActorManager>.GetInstance().GetActorInfo();
                    // The current actor's own name is drawn white, and every other name is drawn
                    // in RGB 255, 194, 62.
                    if (info.mDisplayName.Equals(data.mPlayerNameList[i]))
                    {
                        mPlayerNameText[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    }
                    else
                    {
                        mPlayerNameText[i].color = new Color(1.0f, 194.0f / 255.0f, 62.0f / 255.0f, 1.0f);
                    }
                }
                else
                {
                    mPlayerNameText[i].gameObject.SetActive(false);
                }
            }

            //显示玩家分数
            for (int j = 0; j < mPlayerScoreText.Length; j++)
            {
                if (j < data.mPlayerScoreList.Count)
                {
                    mPlayerScoreText[j].gameObject.SetActive(true);
                    // int.Parse throws on text that is not an integer, so each score string must
                    // be a whole number.
                    int iSc = int.Parse(data.mPlayerScoreList[j]);
                    // A positive score gets a plus sign and is drawn in RGB 0, 215, 85, so 15
                    // shows as +15; zero and negative scores are shown unchanged in RGB 219, 0, 6.
                    if (iSc > 0)
                    {
                        mPlayerScoreText[j].text = "+" + data.mPlayerScoreList[j];
                        mPlayerScoreText[j].color = new Color(0.0f, 215.0f / 255.0f, 85.0f / 255.0f, 1.0f);
                    }
                    else
                    {
                        mPlayerScoreText[j].text = data.mPlayerScoreList[j];
                        mPlayerScoreText[j].color = new Color(219.0f / 255.0f, 0.0f, 6.0f / 255.0f, 1.0f);
                    }
                }
                else
                {
                    mPlayerScoreText[j].gameObject.SetActive(false);
                }
            }

            //显示输赢
            if (data.mIsWon)
            {
                mSuccessText.gameObject.SetActive(true);
                mFailedText.gameObject.SetActive(false);
            }
            else
            {
                mSuccessText.gameObject.SetActive(false);
                mFailedText.gameObject.SetActive(true);
            }
        }
    }
    #endregion
}
