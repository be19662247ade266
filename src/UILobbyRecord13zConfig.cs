/*
 * Shows one game's match history as a grid of record cells. SetDisplay stores the game id, asks
 * ActorManager for that game's records and activates the object. While enabled, the component
 * listens for event 129, turns the reply's record list into RecordItemData entries and hands them
 * to SetData. SetData replaces the previous cells with one UILobbyRecordItem per entry and sizes
 * the grid root to fit.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientProto;

public class UILobbyRecord13zConfig : UILobbyRecordConfig
{
    [SerializeField]
    private GameObject mRecordItemPrefab;

    [SerializeField]
    private GameObject mRecordRoot;

    /// <summary>
    /// Cells created by the last SetData; the list is cleared along with the old children before
    /// each rebuild.
    /// </summary>
    private List<GameObject> mCellList = new List<GameObject>();
    // Use this for initialization
    void Start ()
    {
	
	}

    private void OnDestroy()
    {
        mRecordItemPrefab = null;
        mRecordRoot = null;
        for (int i = 0; i < mCellList.Count; i++)
        {
            mCellList[i] = null;
        }
        mCellList = null;
    }

    private void OnEnable()
    {
        GlobalEventNotify gen = LMMonoSingleton<GlobalEventNotify>.GetInstance();
        // Any enabled config subscribed to 129 handles every reply, with no check against mGameID;
        // UILobbyRecord hides all configs except the selected one.
        gen.SubscribeEvent(129, HandleQueryGameRecordEvent);
    }

    private void OnDisable()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(129, HandleQueryGameRecordEvent);
        }
    }

    public override void Clear()
    {

    }

    public override void SetDisplay(string strGameID)
    {
        mGameID = strGameID;

        ActorManager am = LMMonoSingleton<ActorManager>.GetInstance();
        am.SendQueryGameRecordReq(mGameID);
        this.gameObject.SetActive(true);
    }

    public void SetData(List<RecordItemData> recordItemDataList)
    {
        //清理之前生成的记录
        for (int i = 0; i < mRecordRoot.transform.childCount; i++)
        {
            Destroy(mRecordRoot.transform.GetChild(i).gameObject);
        }

        mCellList.Clear();

        //生成记录
        for (int i = 0; i < recordItemDataList.Count; i++)
        {
            GameObject goCell = GameObject.Instantiate(mRecordItemPrefab);
            if (goCell != null)
            {
                goCell.transform.parent = mRecordRoot.transform;
                goCell.transform.localPosition = Vector3.zero;
                goCell.transform.localScale = new Vector3(1, 1, 1);
                UILobbyRecordItem rsItem = goCell.GetComponent<UILobbyRecordItem>();
                if (rsItem != null)
                {
                    rsItem.SetDisplay(recordItemDataList[i]);
                }
                mCellList.Add(goCell);
            }
        }

        //Root master 大小设置
        GridLayoutGroup glg = mRecordRoot.GetComponent<GridLayoutGroup>();
        int iItemTotalNum = recordItemDataList.Count;
        // The row count is the item count divided by the grid's column constraint, rounded up: 7
        // items with constraintCount 3 give 2 full rows plus 1 for the remainder, so 3 rows.
        int iRow = iItemTotalNum / glg.constraintCount;
        if (iItemTotalNum % glg.constraintCount > 0)
        {
            iRow = iRow + 1;
        }
        RectTransform rtMaster = mRecordRoot.GetComponent<RectTransform>() as RectTransform;
        // Only the height is set, as rows times cell height; zero items give a height of 0.
        rtMaster.sizeDelta = new Vector2(0.0f, glg.cellSize.y * iRow);
    }

    #region 事件处理
    private void HandleQueryGameRecordEvent(int iEventID, object args)
    {
        //在这里处理返回的多个记录，整理好后交给显示函数
        EventArgs_QueryGameRecord eargs = (EventArgs_QueryGameRecord)args;
        ClientProto.SC_CMD_QUERY_GAMERECORD gr = eargs.mGameRecord;
        ClientProto.GameRecordItem[] gri = gr.body.recordList;
        List<RecordItemData> recordDataList = new List<RecordItemData>();
        for(int i = 0; i < gri.Length; i++)
        {
            ClientProto.GameRecordItem gt = gri[i];
            string strRoomID = gt.roomid;
            string strTime = gt.time;
            bool bIsWin = gt.isWin;
            ClientProto.GameRecordPlayerScore[] gs = gt.scoreList;

            RecordItemData rid = new RecordItemData();
            // The index is 1-based in reply order, so the first record shows 1.
            rid.mIndex = (i + 1).ToString();
            rid.mDate = strTime;
            rid.mRoomID = strRoomID;
            rid.mPlayerNameList = new List<string>();
            rid.mPlayerScoreList = new List<string>();
            rid.mIsWon = bIsWin;

            // Names and scores are kept as parallel lists in the reply's order; UILobbyRecordItem
            // reads them by position and parses each score back to an int.
            for(int j = 0; j < gs.Length; j++)
            {
                rid.mPlayerNameList.Add(gs[j].playerName);
                rid.mPlayerScoreList.Add(gs[j].score.ToString());
            }
            recordDataList.Add(rid);
        }

        //交给SetData
        SetData(recordDataList);
    }
    #endregion
}
