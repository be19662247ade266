/*
 * Shows the per-game conclusion panel and decides where the continue button leads.
 * UpdateGameResult stores the table and the conclude message, fills one LpmjGameConcludeInfo slot
 * per result and hides the slots left over. OnContinue reads both stored fields, so
 * UpdateGameResult must run before the button is pressed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LpmjGameResult : MonoBehaviour {
    public LpmjGameConcludeInfo[] mGameConcludeList;
    public Button mContinueBtn;
    public Button mShareBtn;

    /// <summary>
    /// Set only by UpdateGameResult, not in the Inspector.
    /// </summary>
    [HideInInspector]
    public LpmjTable mTable;
    [HideInInspector]
    public LpmjProto.SC_SUBS_GAME_CONCLUDE mConcludeMsg;

    // Use this for initialization
    void Start () {
        mContinueBtn.onClick.AddListener(OnContinue);
        mShareBtn.onClick.AddListener(OnShare);
    }

    void OnShare()
    {
        LMMonoSingleton<ShopManager>.GetInstance().ShareScreen();
    }

    void OnContinue()
    {
        // While games remain, such as 3 finished out of 8, the panel closes, a ready request goes
        // out and the table resets for the next game. Once finishGameCnt reaches totalGameCnt, the
        // table's record panel is shown instead.
        if (mConcludeMsg.finishGameCnt < mConcludeMsg.totalGameCnt)
        {
            this.gameObject.SetActive(false);
            LMMonoSingleton<TableManager>.GetInstance().SendGameReadyReq();
            mTable.updateBeforeNextGame();
        }
        else
        {
            this.gameObject.SetActive(false);
            mTable.mGameRecordRoot.gameObject.SetActive(true);
        }
    }

    #region panel update
    public void UpdateGameResult(LpmjTable table, LpmjProto.SC_SUBS_GAME_CONCLUDE concludeMsg)
    {
        mTable = table;
        mConcludeMsg = concludeMsg;
        for (int index = 0; index < mGameConcludeList.Length; index++)
        {
            if (index >= concludeMsg.resultList.Length)
            {
                mGameConcludeList[index].gameObject.SetActive(false);
            }
            else
            {
                mGameConcludeList[index].gameObject.SetActive(true);
                // Chair numbers are mapped to view indices, so the player list is indexed by view
                // and not by seat.
                int viewIndex = mTable.GetViewIDFromChair(concludeMsg.resultList[index].chair);
                mGameConcludeList[index].UpdateDisplay(mTable.mPlayerList[viewIndex], mConcludeMsg.resultList[index], mConcludeMsg);
            }
        }
    }
    #endregion
}
