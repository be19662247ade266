/*
 * Shows one card as a UI image that rises 15 units when selected and drops back when deselected or
 * redrawn. Start must run before SetDisplay, because it fetches the Image and caches the resting
 * local position that every later move is measured from.
 */
using UnityEngine;

public class Poker13CardItem : MonoBehaviour
{
	public int mServerCardID;

	private UnityEngine.UI.Image mCardImage;

	private PokerCard mPokerCard;

	private bool mIsSelected;

	private Vector3 mLocalPosCache = Vector3.zero;

	void Start()
	{
		mCardImage = gameObject.GetComponent<UnityEngine.UI.Image>();
		mLocalPosCache = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		mIsSelected = false;
    }

	private void OnEnable()
	{

	}

	private void OnDisable()
	{

	}

	private void OnDestroy()
	{
		
	}

	public void SetDisplay(PokerCard pokerCard)
	{
		mIsSelected = false;
		transform.localPosition = mLocalPosCache;

		Sprite sprite = PokerCardConfig.GetSprite(pokerCard.mPokerCard, pokerCard.mPokerCard_Num);
		mCardImage.sprite = sprite;
	}

	public void Setlected()
	{
		mIsSelected = true;

		// The offset is measured from the cached rest position, so selecting twice still gives
		// rest y plus 15, not plus 30.
		transform.localPosition = new Vector3(mLocalPosCache.x, mLocalPosCache.y + 15, mLocalPosCache.z);
	}

	public void UnSetlected()
	{
		mIsSelected = false;

		transform.localPosition = mLocalPosCache;
	}

	public bool IsSetlected()
	{
		return mIsSelected;
	}
}
