/*
 * One result row widget that shows a player name, coloured by whether it is the local player, and
 * a signed, coloured score.
 */
using UnityEngine;
using UnityEngine.UI;

public class Poker13CardResultItem : MonoBehaviour 
{
	[SerializeField] private Text mNameText;
	[SerializeField] private Text mScoreText;

	void Start () 
	{
	
	}

	void OnDestroy()
	{
		mNameText = null;
		mScoreText = null;
	}
		
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}

	public void SetName(string strName, bool bSelf)
	{
		// The name update is skipped when no text is bound.
		if (null != mNameText)
		{
			mNameText.text = strName;
			if (bSelf)
			{
				mNameText.color = GameConfig.GetColor(11);
			}
			else
			{
				mNameText.color = GameConfig.GetColor(10);
			}
		}
	}

    public void SetScore(int iScore)
    {
        // A negative score shows "-" and its magnitude in colour 8; zero and positive show "+" in
        // colour 9, so -30 gives "-30" and 0 gives "+0".
        if (iScore < 0)
        {
            mScoreText.text = "-" + Mathf.Abs(iScore);
			mScoreText.color = GameConfig.GetColor(8);
        }
        else
        {
            mScoreText.text = "+" + Mathf.Abs(iScore);
			mScoreText.color = GameConfig.GetColor(9);
        }
    }
}
