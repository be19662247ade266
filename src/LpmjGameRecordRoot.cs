/*
 * Drives the end-of-session record panel. UpdateDisplay fills one LpmjGameRecord slot per server
 * record and hides the slots left over. The Back button raises the global back-to-lobby event and
 * the Share button shares the screen through ShopManager. Each record's player is found by turning
 * its chair number into a view index through the table.
 */
using UnityEngine;
using UnityEngine.UI;

public class LpmjGameRecordRoot : MonoBehaviour {

    public LpmjGameRecord[] mRecordList;

    public Button mBackBt;
    public Button mShareBt;

    // Use this for initialization
    void Start () {
        mBackBt.onClick.AddListener(OnExitClick);
        mShareBt.onClick.AddListener(OnShareClick);
    }

    void OnShareClick()
    {
        LMMonoSingleton<ShopManager>.GetInstance().ShareScreen();
    }

    void OnExitClick()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_BACK_LOBBY, new EventArgs_BackLobby());
    }

    #region panel update
    public void UpdateDisplay(LpmjTable table, LpmjProto.SC_SUBS_GAME_RECORD recordData)
    {
        // Slot count and record count may differ: 4 slots and 3 records show slots 0–2 and hide
        // slot 3. The view index picks the player entry that is passed along with the record.
        for (int index = 0; index < mRecordList.Length; index++)
        {
            if (index >= recordData.szRecordList.Length)
            {
                mRecordList[index].gameObject.SetActive(false);
            }
            else
            {
                mRecordList[index].gameObject.SetActive(true);
                int realChairIndex = recordData.szRecordList[index].chair;
                int viewIndex = table.GetViewIDFromChair(realChairIndex);

                mRecordList[index].UpdateDisplayer(table.mPlayerList[viewIndex], recordData.szRecordList[index]);

                // 播放音效
                if (viewIndex == 0)
                {
                    // Only the record at view index 0 plays a sound, and a total score of exactly
                    // zero counts as a win.
                    if (recordData.szRecordList[index].totalScore >= 0)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("LPMJ_GAME_ENDWIN");
                    }
                    else
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("LPMJ_GAME_ENDLOST");
                    }
                }
            }

        }
    }
    #endregion
}
