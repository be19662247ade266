/*
 * Shows the absolute value of a score as a row of digit images, one Image slot per decimal digit,
 * filled from the left.
 */
using UnityEngine;
using UnityEngine.UI;

public class Poker13CardNumber : MonoBehaviour
{
    [SerializeField]
    private Image[] mNumberArray;

    [SerializeField]
    private Sprite[] mNumberSpriteArray;

    void Start()
	{

    }

	private void OnEnable()
	{

	}

	private void OnDisable()
	{

	}

	private void OnDestroy()
	{
		for (int i = 0; i < mNumberArray.Length; i++)
		{
			mNumberArray[i] = null;
		}
		mNumberArray = null;

		for (int i = 0; i < mNumberSpriteArray.Length; i++)
		{
			mNumberSpriteArray[i] = null;
		}
		mNumberSpriteArray = null;
	}

	public void SetNumber(int iScore)
	{
		// The sign is dropped: -305 becomes "305", which fills slots 0, 1 and 2 with sprites 3, 0
		// and 5 while the other slots stay hidden.
		iScore = Mathf.Abs(iScore);
		string strScore = iScore.ToString();
		int iLength = strScore.Length;

		for (int i = 0; i < mNumberArray.Length; i++)
		{
			mNumberArray[i].gameObject.SetActive(false);
		}

		for (int iIndex = 0; iIndex < iLength; iIndex++)
		{
			string strTemp = strScore.Substring(iIndex, 1);
			// The digit's value indexes the sprite array, so the sprites must be ordered 0 to 9,
			// and a score may have no more digits than there are slots.
			mNumberArray[iIndex].sprite = mNumberSpriteArray[int.Parse(strTemp)];
			mNumberArray[iIndex].gameObject.SetActive(true);
		}
	}
}
