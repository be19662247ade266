/*
 * Shows a game's match history as a grid of record cells, with the same request, reply and rebuild
 * flow as UILobbyRecord13zConfig. SetDisplay records the id, requests that game's records and
 * shows itself. The event 129 handler maps the reply into RecordItemData, and SetData rebuilds the
 * cell grid and resizes its root.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientProto;

public class UILobbyRecordLpmjConfig : UILobbyRecordConfig
{
    [SerializeField]
    private GameObject mRecordItemPrefab;

    [SerializeField]
    private GameObject mRecordRoot;

    /// <summary>
    /// Cells from the last SetData; each rebuild clears this list before instantiating new cells.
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
        // This subscribes only while enabled, and the handler does not compare the reply with
        // mGameID, so it draws whichever reply event 129 carries.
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
        // The request is sent before the object is activated; if the object was inactive, the
        // OnEnable subscription happens on that activation.
        am.SendQueryGameRecordReq(mGameID);
        this.gameObject.SetActive(true);
    }

    public void SetData(List<RecordItemData> recordItemDataList)
    {
        //清理之前生成的记录
        for (int i = 0; i < mRecordRoot.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so old cells still count as children
            // until then.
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
        // Rows are the item count divided by constraintCount, rounded up: 10 items at 4 per row
        // give 2 plus 1 for the remainder, so 3 rows.
        int iRow = iItemTotalNum / glg.constraintCount;
        if (iItemTotalNum % glg.constraintCount > 0)
        {
            iRow = iRow + 1;
        }
        RectTransform rtMaster = mRecordRoot.GetComponent<RectTransform>() as RectTransform;
        // The width delta stays 0 and the height is rows times cellSize.y; for example, 3 rows of
        // 100 give 300.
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
        for (int i = 0; i < gri.Length; i++)
        {
            ClientProto.GameRecordItem gt = gri[i];
            string strRoomID = gt.roomid;
            string strTime = gt.time;
            bool bIsWin = gt.isWin;
            ClientProto.GameRecordPlayerScore[] gs = gt.scoreList;

            RecordItemData rid = new RecordItemData();
            // Indexes count from 1 in reply order.
            rid.mIndex = (i+1).ToString();
            rid.mDate = strTime;
            rid.mRoomID = strRoomID;
            rid.mPlayerNameList = new List<string>();
            rid.mPlayerScoreList = new List<string>();
            rid.mIsWon = bIsWin;

            // Each player's name and score go in at the same position, which is how
            // UILobbyRecordItem pairs them.
            for (int j = 0; j < gs.Length; j++)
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
