/*
 * Shows the per-round result panel, turning a win flag and a list of player name and score rows
 * into the win or lose banner, a sound and filled-in row widgets. The exit listener is added in
 * OnEnable and removed in OnDisable, so it only works while the panel is active. On exit, a
 * game-over message stored on the current table's sub-rule is forwarded as a global game-message
 * event and the panel stays open. Without one, the panel hides and a ready request is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Poker13CardResultItemData
{
    public string mName;
    public bool mIsSelf = false;
    public int mScore = 0;
}

public class Poker13CardResultData
{
    public bool bIsWin = false;

    /// <summary>
    /// Entry i fills widget i, so the list must not be longer than the widget array; a null entry
    /// leaves its widget hidden.
    /// </summary>
    public List<Poker13CardResultItemData> mDataList = new List<Poker13CardResultItemData>();
}

public class Poker13CardResult : MonoBehaviour 
{
	[SerializeField] private GameObject mWinObj;
	[SerializeField] private GameObject mLoseObj;
	[SerializeField] private Poker13CardResultItem[] mPoker13CardResultItemArray;
	[SerializeField] private Button mExitButton;

	void Start () 
	{
	
	}
		
	void OnEnable()
	{
		mExitButton.onClick.AddListener(HandleExitEvent);
	}
	
	void OnDisable()
	{
		mExitButton.onClick.RemoveListener(HandleExitEvent);
	}

	void OnDestroy()
	{
		mWinObj = null;
		mLoseObj = null;
		mPoker13CardResultItemArray = null;
		mExitButton = null;
	}

    public void SetDisplay(Poker13CardResultData data)
    {
        if (data.bIsWin)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_GAME_WIN");
            mWinObj.SetActive(true);
            mLoseObj.SetActive(false);
        }
        else
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_GAME_LOSE");
            mWinObj.SetActive(false);
            mLoseObj.SetActive(true);
        }

        // Every row is hidden first, so widgets past this list's length stay hidden even after an
        // earlier, longer result.
        for (int i = 0; i < mPoker13CardResultItemArray.Length; i++)
        {
            mPoker13CardResultItemArray[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < data.mDataList.Count; i++)
        {
            Poker13CardResultItemData itemData = data.mDataList[i];
            if (null != itemData)
            {
                mPoker13CardResultItemArray[i].SetName(itemData.mName, itemData.mIsSelf);
                mPoker13CardResultItemArray[i].SetScore(itemData.mScore);
                mPoker13CardResultItemArray[i].gameObject.SetActive(true);
            }
        }

		this.gameObject.SetActive(true);
    }

	void HandleExitEvent()
	{
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		// Any of the three lookups can come back null (no table, no sub-rule of this type, no
		// stored game-over), and each such case falls through to the hide-and-ready path.
		Table curTable = LMMonoSingleton<TableManager>.GetInstance().GetTable();
		if (null != curTable)
		{
			Poker13CardSubRule subRule = curTable.GetTableSubRule<Poker13CardSubRule>();
			if (null != subRule)
			{
				Poker13zProto.SC_CMD_GAME_OVER gameOver = subRule.GetGameOver();
				if (null != gameOver)
				{
					EventArgs_GameMessage eventArg;
					eventArg = new EventArgs_GameMessage();
					eventArg.mEventID = GlobalEventDef.EVENT_GLOBAL_GAME_OVER;
					eventArg.mGameOver = gameOver.body;
					LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, eventArg);

					// Returning here leaves the panel visible and sends no ready request.
					return;
				}
			}
		}

		this.gameObject.SetActive(false);
		LMMonoSingleton<TableManager>.GetInstance().SendGameReadyReq();
	}
}
