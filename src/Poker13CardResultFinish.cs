/*
 * Final summary panel that places one item widget per player, centred by player count, and then
 * fills each widget from its data. Back raises a global back-to-lobby event, and Share asks the
 * shop manager to share the screen. Both listeners are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Poker13CardResultFinishData
{
    public List<Poker13CardResultFinishItemData> mDataList = new List<Poker13CardResultFinishItemData>();
}

public class Poker13CardResultFinish : MonoBehaviour 
{
	[SerializeField] private Button mBackButton;
	[SerializeField] private Button mShareButton;
	[SerializeField] private Poker13CardResultFinishItem[] mResultFinishItemArray;
    /// <summary>
    /// Local x positions for 4, 3 and 2 items, symmetric about zero so the row is centred; for
    /// example, 3 items sit at -225, 0 and 225.
    /// </summary>
    private float[] pos4 = { -345.0f, -115.0f, 115.0f, 345.0f };
    private float[] pos3 = { -225.0f, 0.0f, 225.0f };
    private float[] pos2 = { -115.0f, 115.0f };

	void Start () 
	{
	
	}
		
	void OnEnable()
	{
		mBackButton.onClick.AddListener(HandleBackEvent);
		mShareButton.onClick.AddListener(HandleShareEvent);
	}
	
	void OnDisable()
	{
		mBackButton.onClick.RemoveListener(HandleBackEvent);
		mShareButton.onClick.RemoveListener(HandleShareEvent);
	}

	void OnDestroy()
	{
		mBackButton = null;
		mShareButton = null;
		mResultFinishItemArray = null;
	}

	public void SetDisplay(Poker13CardResultFinishData data)
	{
		for (int i = 0; i < mResultFinishItemArray.Length; i++)
		{
			mResultFinishItemArray[i].gameObject.SetActive(false);
		}

		int iListCount = data.mDataList.Count;
		// Only counts 2 to 4 are repositioned, and any other count keeps each widget's current x;
		// the list must not be longer than the widget array.
		switch (iListCount)
		{
		case 2:
			{
				for (int i = 0; i < iListCount; i++)
				{
					Transform curTrans = mResultFinishItemArray[i].gameObject.transform;
                    // Only x changes; y and z come from the widget's current local position.
                    curTrans.localPosition = new Vector3(pos2[i], curTrans.localPosition.y, curTrans.localPosition.z);
				}
			}
			break;
		case 3:
			{
				for (int i = 0; i < iListCount; i++)
				{
					Transform curTrans = mResultFinishItemArray[i].gameObject.transform;
                    curTrans.localPosition = new Vector3(pos3[i], curTrans.localPosition.y, curTrans.localPosition.z);
				}
			}
			break;
		case 4:
			{
				for (int i = 0; i < iListCount; i++)
				{
					Transform curTrans = mResultFinishItemArray[i].gameObject.transform;
                    curTrans.localPosition = new Vector3(pos4[i], curTrans.localPosition.y, curTrans.localPosition.z);
				}
			}
			break;
		}

		for (int i = 0; i < iListCount; i++)
		{
			mResultFinishItemArray[i].SetDisplay(data.mDataList[i]);
		}
		
		this.gameObject.SetActive(true);
	}

	void HandleBackEvent()
	{
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_BACK_LOBBY, new EventArgs_BackLobby());
	}

	void HandleShareEvent()
	{
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        LMMonoSingleton<ShopManager>.GetInstance().ShareScreen();
	}
}

/// <summary>
/// One player's summary row, holding a head sprite, a name, win and loss counts and a signed total
/// score.
/// </summary>
public class Poker13CardResultFinishItemData
{
    public Sprite mHeadSprite;
    public string mHeadUrl;
    public string mName;
    public int mWin;
    public int mLose;
    public int mTotleScore;
}
