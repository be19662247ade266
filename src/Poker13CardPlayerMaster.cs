/*
 * Drives the local player's arrangement of a dealt 13-card hand into a 3-card head row and two
 * 5-card rows (middle and end), then shows the finished rows for confirmation and comparison. The
 * server deals the cards through SetDisplayCards. The player then selects cards by hand or through
 * type-tip buttons, and a row button sends a check request through Poker13CardSubRule. Each server
 * reply comes back through DoCheckCard, which moves the selection between the hand list and the
 * three row caches, re-sorts and redraws. When the hand is empty, the finish panel appears. Its
 * buttons, the one-key flow and the compare flow all read and send the same three row caches.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using DG.Tweening;

public class Poker13CardPlayerMaster : Poker13CardPlayer
{
	/// <summary>
	/// The suit-sort and size-sort buttons each stay visible only while the other sort is active;
	/// see the listener wiring in OnEnable.
	/// </summary>
	[SerializeField]
	private Button mHuaSeButton;

	[SerializeField]
	private Button mDaXiaoButton;

	[SerializeField]
	private Button mOneKeyButton;

	[SerializeField]
	private GameObject mCards;//原始牌背景

	[SerializeField]
	private GameObject mFinishCards;//比较牌背景

	[SerializeField]
	private GameObject mShowCards;//摊牌时的牌背景

	/// <summary>
	/// Each object's name must parse as an integer from 0 to 7. HandleRuleCardButtonEvent maps that
	/// number to a card type.
	/// </summary>
	[SerializeField]
	private Button[] mRuleCardButton;

	[SerializeField]
	private Button[] mPokerCardButton;

	/// <summary>
	/// Each object's name must parse as 0, 1 or 2, meaning the head, middle or end row, in
	/// HandlePokerCardOutPutButtonEvent.
	/// </summary>
	[SerializeField]
	private Button[] mPokerCardOutPutButton;


	/// <summary>
	/// These images show the placed rows while the hand is still being arranged. Each array's
	/// length must not exceed the card count of its row, because SetImage reads one list entry per
	/// image.
	/// </summary>
	[SerializeField]
	private Image[] mHeadImage;

	[SerializeField]
	private Image[] mMidImage;

	[SerializeField]
	private Image[] mEndImage;

	[SerializeField]
	private Button mFinishCancelButton;

	[SerializeField]
	private Button mFinishMingPaiButton;

	[SerializeField]
	private Button mFinishOkButton;

	/// <summary>
	/// These are row images on the finish panel, shown once every card has left the hand.
	/// </summary>
	[SerializeField]
	private Image[] mFinishHeadImage;

	[SerializeField]
	private Image[] mFinishMidImage;

	[SerializeField]
	private Image[] mFinishEndImage;


	[SerializeField]
	private Button mChangeButton;

	[SerializeField]
	private Button mNoChangeButton;

	/// <summary>
	/// These are row images on the show panel, used by the compare flows (SetRealCompareCards,
	/// SetCompareCards, DoMatchCard).
	/// </summary>
	[SerializeField]
	private Image[] mCompareHeadImage;

	[SerializeField]
	private Image[] mCompareMidImage;

	[SerializeField]
	private Image[] mCompareEndImage;

	/// <summary>
	/// Each tip button carries an mCardType. It is enabled only when the latest filter list offers
	/// that type.
	/// </summary>
	[SerializeField]
	private Poker13CardTipButton[] mTipButtonArray;

	[SerializeField]
	private Image mMingPaiImageMaster;

	/// <summary>
	/// Cards still in hand, in display order. Slot i of mPokerCardButton shows entry i.
	/// </summary>
	private List<int> mPoker13CardDataList = new List<int> ();

	/// <summary>
	/// The dealt cards that CancelOpt restores from. SetRealCompareCards may replace this array
	/// with the current rows.
	/// </summary>
	private int[] mOriginalDataArray = new int[13];

	/// <summary>
	/// Server card IDs currently selected. HandlePokerCardButtonEvent and HandleRuleCardButtonEvent
	/// keep it in step with each item's selected state.
	/// </summary>
	private List<int> mSelectedICardList = new List<int> ();

	/// <summary>
	/// The cards placed in the head, middle and end rows. DoCheckCard and DoOneKeyPutCarg fill
	/// them, and every show request sends them.
	/// </summary>
	private List<int> mCacheHeadList = new List<int> ();
	private List<int> mCacheMidList = new List<int> ();
	private List<int> mCacheEndList = new List<int> ();

	/// <summary>
	/// enSortType_0 means ValueSort and any other value means ShellSort. DoCheckCard uses it to
	/// re-sort the hand in the player's chosen order.
	/// </summary>
	private enSortType mSortType;

	/// <summary>
	/// The latest filter list from the server. HandleRuleCardButtonEvent looks up the card list for
	/// a tapped type here.
	/// </summary>
	private Poker13zProto.FilterCardMsg[] mFilterCardMsg;

	/// <summary>
	/// Per-type tip cycle counters, indexed by card type ID minus 1, so type IDs 1 to 9 are
	/// covered. Each counter holds the index of the next combination to offer.
	/// </summary>
	private int[] mTipArray = new int[9];

	// Use this for initialization
	void Start ()
	{
	}

	void OnEnable ()
	{
		// The listeners are crossed over. Clicking mHuaSeButton runs HandleDaXiaoEvent, which
		// hides mHuaSeButton and shows mDaXiaoButton, and the reverse holds for the other button,
		// so the two buttons toggle each other.
		mHuaSeButton.onClick.AddListener (HandleDaXiaoEvent);
		mDaXiaoButton.onClick.AddListener (HandleHuaSeEvent);
		mOneKeyButton.onClick.AddListener (HandleOneKeyEvent);

		mFinishCancelButton.onClick.AddListener (HandleFinishCancelEvent);
		mFinishMingPaiButton.onClick.AddListener (HandleFinishMingPaiEvent);
		mFinishOkButton.onClick.AddListener (HandleFinishOkEvent);

		mChangeButton.onClick.AddListener (HandleChangeEvent);
		mNoChangeButton.onClick.AddListener (HandleNoChangeEvent);

		// Every += here has a matching -= in OnDisable, so disabling and re-enabling the object
		// does not stack duplicate handlers.
		for (int i = 0; i < mRuleCardButton.Length; ++i) {
			EventTriggerListener.Get (mRuleCardButton [i].gameObject).onClick += HandleRuleCardButtonEvent;
		}

		for (int i = 0; i < mPokerCardButton.Length; ++i) {
			EventTriggerListener.Get (mPokerCardButton [i].gameObject).onClick += HandlePokerCardButtonEvent;
		}

		for (int i = 0; i < mPokerCardOutPutButton.Length; ++i) {
			EventTriggerListener.Get (mPokerCardOutPutButton [i].gameObject).onClick += HandlePokerCardOutPutButtonEvent;
		}
	}

	void OnDisable ()
	{
		mHuaSeButton.onClick.RemoveListener (HandleDaXiaoEvent);
		mDaXiaoButton.onClick.RemoveListener (HandleHuaSeEvent);
		mOneKeyButton.onClick.RemoveListener (HandleOneKeyEvent);

		mFinishCancelButton.onClick.RemoveListener (HandleFinishCancelEvent);
		mFinishMingPaiButton.onClick.RemoveListener (HandleFinishMingPaiEvent);
		mFinishOkButton.onClick.RemoveListener (HandleFinishOkEvent);

		mChangeButton.onClick.RemoveListener (HandleChangeEvent);
		mNoChangeButton.onClick.RemoveListener (HandleNoChangeEvent);

		for (int i = 0; i < mRuleCardButton.Length; ++i) {
			EventTriggerListener.Get (mRuleCardButton [i].gameObject).onClick -= HandleRuleCardButtonEvent;
		}

		for (int i = 0; i < mPokerCardButton.Length; ++i) {
			EventTriggerListener.Get (mPokerCardButton [i].gameObject).onClick -= HandlePokerCardButtonEvent;
		}

		for (int i = 0; i < mPokerCardOutPutButton.Length; ++i) {
			EventTriggerListener.Get (mPokerCardOutPutButton [i].gameObject).onClick -= HandlePokerCardOutPutButtonEvent;
		}
	}

	/// <summary>
	/// Drops every serialized reference so the destroyed component no longer holds the UI objects.
	/// </summary>
	void OnDestroy ()
	{
		mHuaSeButton = null;
		mDaXiaoButton = null;
		mOneKeyButton = null;
		mCards = null;
		mFinishCards = null;
		mShowCards = null;
		mRuleCardButton = null;
		mPokerCardButton = null;
		mPokerCardOutPutButton = null;
		mHeadImage = null;
		mMidImage = null;
		mEndImage = null;
		mFinishCancelButton = null;
		mFinishMingPaiButton = null;
		mFinishOkButton = null;
		mFinishHeadImage = null;
		mFinishMidImage = null;
		mFinishEndImage = null;
		mChangeButton = null;
		mNoChangeButton = null;
		mCompareHeadImage = null;
		mCompareMidImage = null;
		mCompareEndImage = null;
		mTipButtonArray = null;
		mMingPaiImageMaster = null;
	}

	/// <summary>
	/// Displays the poker13 cards.
	/// </summary>
	private void DisplayPoker13Cards ()
	{
		// Redraws all hand slots from mPoker13CardDataList. Slots past the list's count are
		// hidden; for example, 8 cards left on 13 buttons hides slots 8 to 12. Each shown slot
		// gets the card's sprite, a new mServerCardID and a cleared selection.
		Poker13CardSubRule rule = GetPoker13CardSubRule ();

		int iHouseCardID = rule.GetHouseCardID ();

		bool bHouseCard = rule.HasHouseCard ();

		for (int i = 0; i < mPokerCardButton.Length; ++i) {
			if (i < mPoker13CardDataList.Count) {
				enPokerCard pokerCardSuit = PokerCardConfig.GetPokerSuit (mPoker13CardDataList [i]);
				enPokerCard_Num pokerCardNum = PokerCardConfig.GetPokerNum (mPoker13CardDataList [i]);

				Image cardImg = mPokerCardButton [i].GetComponent<Image> ();

				if (cardImg != null) {
					Sprite cardSpr = PokerCardConfig.GetSprite (pokerCardSuit, pokerCardNum);
					if (cardSpr != null) {
						cardImg.sprite = cardSpr;

						// The house card is greyed to 125/255 only when the rule says a house card
						// is in play. The tint is set only when a sprite was found.
						if (iHouseCardID == mPoker13CardDataList [i] && bHouseCard) {
							cardImg.color = new Color (125f / 255f, 125f / 255f, 125f / 255f, 1);
						} else {
							cardImg.color = new Color (1, 1, 1, 1);
						}
					}
				}

				Poker13CardItem item = mPokerCardButton [i].GetComponent<Poker13CardItem> ();

				if (item != null) {
					item.mServerCardID = mPoker13CardDataList [i];

					if (item.IsSetlected ()) {
						item.UnSetlected ();
					}
				}

				mPokerCardButton [i].gameObject.SetActive (true);
			} else {
				mPokerCardButton [i].gameObject.SetActive (false);
			}
		}
	}
		
	/// <summary>
	/// Resets the arrangement state, hides all three panels and the arranging-row images, then
	/// hides the score through the base class.
	/// </summary>
	public override void Clear ()
	{
		mSelectedICardList.Clear ();

		mCacheHeadList.Clear ();
		mCacheMidList.Clear ();
		mCacheEndList.Clear ();

		mPoker13CardDataList.Clear ();

		if (mCards != null) {
			mCards.SetActive (false);
		}

		if (mFinishCards != null) {
			mFinishCards.SetActive (false);
		}

		if (mShowCards != null) {
			mShowCards.SetActive (false);
		}

		for (int i = 0; i < mHeadImage.Length; ++i) {
			mHeadImage [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < mMidImage.Length; ++i) {
			mMidImage [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < mEndImage.Length; ++i) {
			mEndImage [i].gameObject.SetActive (false);
		}

		HiddenScore ();
	}

	/// <summary>
	/// Sets the display tip button.
	/// </summary>
	/// <param name="filterCardList">Filter card list.</param>
	public void SetDisplayTipButton (Poker13zProto.FilterCardMsg[] filterCardList)
	{
		// Stored so that a later tip tap can find the card list for its type.
		mFilterCardMsg = filterCardList;

		// All buttons are disabled first. Then each is enabled if any entry in the list has its
		// type, so types missing from the list stay disabled.
		for (int i = 0; i < mTipButtonArray.Length; ++i) {
			mTipButtonArray [i].SetDisable ();
		}

		for (int i = 0; i < mTipButtonArray.Length; ++i) {
			for (int k = 0; k < filterCardList.Length; ++k) {

				Poker13zProto.enCardType enCardType = (Poker13zProto.enCardType)(filterCardList [k].type);

				if (mTipButtonArray [i].mCardType == enCardType) {
					mTipButtonArray [i].SetEnable ();

					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets the display cards.
	/// </summary>
	/// <param name="cardDataArray">Card data array.</param>
	public void SetDisplayCards (int[] cardDataArray)
	{
		// Starts a fresh arrangement. The selection, the rows and all tip cycle counters are
		// reset, and the hand is shown in value order with the sort type set to match.
		mSelectedICardList.Clear ();

		mCacheHeadList.Clear ();
		mCacheMidList.Clear ();
		mCacheEndList.Clear ();

		for (int i = 0; i < mTipArray.Length; ++i) {
			mTipArray [i] = 0;
		}

		// Copies by index into the existing array, so cardDataArray must not be longer than
		// mOriginalDataArray, which starts with 13 entries. CancelOpt passes mOriginalDataArray
		// itself, which copies it onto itself.
		for (int i = 0; i < cardDataArray.Length; ++i) {
			mOriginalDataArray [i] = cardDataArray [i];
		}

		List<int> _sortList = PokerCardConfig.ValueSort (mOriginalDataArray);

		mSortType = enSortType.enSortType_0;
		mPoker13CardDataList.Clear ();
		mPoker13CardDataList.AddRange (_sortList);
		DisplayPoker13Cards ();

		if (mCards != null) {
			mCards.SetActive (true);
		}

		if (mOneKeyButton != null) {
			mOneKeyButton.gameObject.SetActive (true);
		}

        // Raises global event 108 with no arguments after the hand is shown.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(108, null);
    }

	/// <summary>
	/// Sets the image.
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="imageArray">Image array.</param>
	private void SetImage (List<int> list, Image[] imageArray)
	{
		// Shows list entry i on image i, with the same house-card grey tint as the hand. A
		// non-empty list must hold at least as many cards as the array has images. An empty list
		// hides every image in the array.
		Poker13CardSubRule rule = GetPoker13CardSubRule ();

		int iHouseCardID = rule.GetHouseCardID ();

		bool bHouseCard = rule.HasHouseCard ();

		if (list.Count > 0) {
			for (int i = 0; i < imageArray.Length; ++i) {
				enPokerCard pokerCardSuit = PokerCardConfig.GetPokerSuit (list [i]);
				enPokerCard_Num pokerCardNum = PokerCardConfig.GetPokerNum (list [i]);

				Sprite spr = PokerCardConfig.GetSprite (pokerCardSuit, pokerCardNum);
				if (spr != null) {
					imageArray [i].sprite = spr;

					if (iHouseCardID == list [i] && bHouseCard) {
						imageArray [i].color = new Color (125f / 255f, 125f / 255f, 125f / 255f, 1);
					} else {
						imageArray [i].color = new Color (1, 1, 1, 1);
					}
				}

				imageArray [i].gameObject.SetActive (true);
			}
		} else {
			for (int i = 0; i < imageArray.Length; ++i) {
				imageArray [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Shows the change and no-change buttons and hides the own-view marker.
	/// </summary>
	public void SetMasterMingPaiCards ()
	{
		if (mChangeButton != null) {
			mChangeButton.gameObject.SetActive (true);
		}

		if (mNoChangeButton != null) {
			mNoChangeButton.gameObject.SetActive (true);
		}

		if (mMingPaiImageMaster != null) {
			mMingPaiImageMaster.gameObject.SetActive (false);
		}
	}

	public void SetRealCompareCards (int[] headArray, int[] midArray, int[] endArray, bool bNeedHuanPai, bool bMingPai)
	{
        // Raises global event 108, the same as SetDisplayCards, and then switches to the show
        // panel with the server's rows.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(108, null);

		if (mChangeButton != null) {
			mChangeButton.gameObject.SetActive (bNeedHuanPai);
		}

		if (mNoChangeButton != null) {
			mNoChangeButton.gameObject.SetActive (bNeedHuanPai);
		}
			
		if (mMingPaiImageMaster != null) {
			mMingPaiImageMaster.gameObject.SetActive (bMingPai);
		}

		if (mCards != null) {
			mCards.SetActive (false);
		}

		if (mFinishCards != null) {
			mFinishCards.SetActive (false);
		}

		if (mShowCards != null) {
			mShowCards.SetActive (true);
		}

		mCacheHeadList.Clear ();

		for (int i = 0; i < headArray.Length; ++i) {
			mCacheHeadList.Add (headArray [i]);
		}

		mCacheMidList.Clear ();

		for (int i = 0; i < midArray.Length; ++i) {
			mCacheMidList.Add (midArray [i]);
		}

		mCacheEndList.Clear ();

		for (int i = 0; i < endArray.Length; ++i) {
			mCacheEndList.Add (endArray [i]);
		}

		SetImage (mCacheHeadList, mCompareHeadImage);
		SetImage (mCacheMidList, mCompareMidImage);
		SetImage (mCacheEndList, mCompareEndImage);

		// When a change is allowed, the rows just received become the source that CancelOpt
		// restores from, so a re-arrangement starts from these 13 cards instead of the first deal.
		if (bNeedHuanPai) {
			// 如果需要换牌
			List<int> dataList = new List<int> ();
			dataList.AddRange (mCacheHeadList);
			dataList.AddRange (mCacheMidList);
			dataList.AddRange (mCacheEndList);
			mOriginalDataArray = dataList.ToArray ();
		}
	}

	/// <summary>
	/// Redisplays the cached rows on the show panel without touching the caches. The rows must
	/// already have been filled by an earlier flow.
	/// </summary>
	public void SetCompareCards ()
	{
		if (mChangeButton != null) {
			mChangeButton.gameObject.SetActive (false);
		}

		if (mNoChangeButton != null) {
			mNoChangeButton.gameObject.SetActive (false);
		}

		if (mCards != null) {
			mCards.SetActive (false);
		}

		if (mFinishCards != null) {
			mFinishCards.SetActive (false);
		}

		if (mShowCards != null) {
			mShowCards.SetActive (true);
		}

		SetImage (mCacheHeadList, mCompareHeadImage);
		SetImage (mCacheMidList, mCompareMidImage);
		SetImage (mCacheEndList, mCompareEndImage);
	}

	/// <summary>
	/// Handles the server's automatic arrangement. The rows are appended rather than replaced,
	/// which relies on HandleOneKeyEvent having cleared them before the request. The hand list is
	/// emptied and the finish panel is shown directly.
	/// </summary>
	public void DoOneKeyPutCarg (int[] firstList, int[] middleList, int[] lastList)
	{
		bool bMingPai = false;

		Poker13CardSubRule rule = GetPoker13CardSubRule ();
		if (rule != null) {
			bMingPai = rule.IsMingPai ();
		}

		// The own-view (ming pai) button appears only when the table rule allows it. Without a
		// rule it stays hidden.
		mFinishMingPaiButton.gameObject.SetActive (bMingPai);

		mPoker13CardDataList.Clear ();

		if (mCards != null) {
			mCards.SetActive (false);
		}

		if (mShowCards != null) {
			mShowCards.SetActive (false);
		}

		if (mFinishCards != null) {
			mFinishCards.SetActive (true);
		}

		for (int i = 0; i < firstList.Length; ++i) {
			mCacheHeadList.Add (firstList [i]);
		}

		for (int i = 0; i < middleList.Length; ++i) {
			mCacheMidList.Add (middleList [i]);
		}

		for (int i = 0; i < lastList.Length; ++i) {
			mCacheEndList.Add (lastList [i]);
		}

		SetImage (mCacheHeadList, mFinishHeadImage);
		SetImage (mCacheMidList, mFinishMidImage);
		SetImage (mCacheEndList, mFinishEndImage);
	}

	/// <summary>
	/// Returns null when TableManager has no current table. Callers that invoke Send methods
	/// directly on the result depend on a table existing.
	/// </summary>
	private Poker13CardSubRule GetPoker13CardSubRule ()
	{
		Table table = LMMonoSingleton<TableManager>.GetInstance ().GetTable ();
		if (table != null) {
			return table.GetTableSubRule<Poker13CardSubRule> ();
		}

		return null;
	}

	/// <summary>
	/// Dos the filter card.
	/// </summary>
	/// <param name="filterCardList">Filter card list.</param>
	public void DoFilterCard (Poker13zProto.FilterCardMsg[] filterCardList)
	{
		//提示
		SetDisplayTipButton (filterCardList);
	}

	/// <summary>
	/// Replaces the three row caches with the rows in the match message and shows them on the show
	/// panel. The change buttons are always hidden here.
	/// </summary>
	public void DoMatchCard (Poker13zProto.SC_CMD_MATCH_CARDS matchCard)
	{
		int[] headArray = matchCard.body.firstList;
		int[] midArray = matchCard.body.middleList;
		int[] endArray = matchCard.body.lastList;

		if (mChangeButton != null) {
			mChangeButton.gameObject.SetActive (false);
		}

		if (mNoChangeButton != null) {
			mNoChangeButton.gameObject.SetActive (false);
		}

		if (mCards != null) {
			mCards.SetActive (false);
		}

		if (mFinishCards != null) {
			mFinishCards.SetActive (false);
		}

		if (mShowCards != null) {
			mShowCards.SetActive (true);
		}

		mCacheHeadList.Clear ();

		for (int i = 0; i < headArray.Length; ++i) {
			mCacheHeadList.Add (headArray [i]);
		}

		mCacheMidList.Clear ();

		for (int i = 0; i < midArray.Length; ++i) {
			mCacheMidList.Add (midArray [i]);
		}

		mCacheEndList.Clear ();

		for (int i = 0; i < endArray.Length; ++i) {
			mCacheEndList.Add (endArray [i]);
		}

		SetImage (mCacheHeadList, mCompareHeadImage);
		SetImage (mCacheMidList, mCompareMidImage);
		SetImage (mCacheEndList, mCompareEndImage);
	}

	public void DoCheckCard (Poker13zProto.SC_CMD_CHECK_BAIPAI checkBaiPai)
	{
		// This is the server's answer to a SendCheckReq from DoPokerCardOutPut. curDao tells which
		// row to fill or clear.
		Poker13zProto.SC_CMD_CHECK_BAIPAI_body cmdBody = checkBaiPai.body;

		bool bIsDaoShui = cmdBody.bIsDaoShui;
		Poker13zProto.enDao curDao = (Poker13zProto.enDao)(cmdBody.curDao);
		Poker13zProto.FilterCardMsg[] _filterCardList = cmdBody.filterCardList;

		DoFilterCard (_filterCardList);

		// When bIsDaoShui is set, the move is refused. Only the selection is cleared and the hand
		// and rows stay unchanged.
		if (bIsDaoShui) {
			//倒水推牌

			mSelectedICardList.Clear ();

			for (int i = 0; i < mPokerCardButton.Length; ++i) {
				Poker13CardItem item = mPokerCardButton [i].GetComponent<Poker13CardItem> ();

				if (item != null) {
					if (item.IsSetlected ()) {
						item.UnSetlected ();
					}
				}
			}

			return;
		}

		switch (curDao) {
		case Poker13zProto.enDao.SHOU_DAO:
			{
				// The selected cards join the row and are removed from the hand. List.Remove drops
				// only the first match and ignores IDs that are not present.
				mCacheHeadList.AddRange (mSelectedICardList);

				for (int i = 0; i < mCacheHeadList.Count; ++i) {
					mPoker13CardDataList.Remove (mCacheHeadList [i]);
				}
			}
			break;
		case Poker13zProto.enDao.ZHONG_DAO:
			{
				mCacheMidList.AddRange (mSelectedICardList);

				for (int i = 0; i < mCacheMidList.Count; ++i) {
					mPoker13CardDataList.Remove (mCacheMidList [i]);
				}
			}
			break;
		case Poker13zProto.enDao.WEI_DAO:
			{
				mCacheEndList.AddRange (mSelectedICardList);

				for (int i = 0; i < mCacheEndList.Count; ++i) {
					mPoker13CardDataList.Remove (mCacheEndList [i]);
				}
			}
			break;
		case Poker13zProto.enDao.XIAPAI_SHOU_DAO:
			{
				// A take-back returns every card in the row to the hand. The hand is re-sorted
				// below.
				for (int i = 0; i < mCacheHeadList.Count; ++i) {
					mPoker13CardDataList.Add (mCacheHeadList [i]);
				}

				mCacheHeadList.Clear ();
			}
			break;
		case Poker13zProto.enDao.XIAPAI_ZHONG_DAO:
			{
				for (int i = 0; i < mCacheMidList.Count; ++i) {
					mPoker13CardDataList.Add (mCacheMidList [i]);
				}

				mCacheMidList.Clear ();
			}
			break;
		case Poker13zProto.enDao.XIAPAI_WEI_DAO:
			{
				for (int i = 0; i < mCacheEndList.Count; ++i) {
					mPoker13CardDataList.Add (mCacheEndList [i]);
				}

				mCacheEndList.Clear ();
			}
			break;
		default:
			break;
		}

		mSelectedICardList.Clear ();

		List<int> _sortList = null;

		// The hand is re-sorted in the player's current order, because cards taken back from a row
		// were appended at its end.
		if (mSortType == enSortType.enSortType_0) {
			_sortList = PokerCardConfig.ValueSort (mPoker13CardDataList.ToArray ());
		} else {
			_sortList = PokerCardConfig.ShellSort (mPoker13CardDataList.ToArray ());
		}

		mPoker13CardDataList.Clear ();
		mPoker13CardDataList.AddRange (_sortList);

		DisplayPoker13Cards ();

		// Only the row that changed is redrawn. A row emptied by a take-back has all its images
		// hidden by SetImage.
		switch (curDao) {
		case Poker13zProto.enDao.SHOU_DAO:
		case Poker13zProto.enDao.XIAPAI_SHOU_DAO:
			SetImage (mCacheHeadList, mHeadImage);
			break;
		case Poker13zProto.enDao.ZHONG_DAO:
		case Poker13zProto.enDao.XIAPAI_ZHONG_DAO:
			SetImage (mCacheMidList, mMidImage);
			break;
		case Poker13zProto.enDao.WEI_DAO:
		case Poker13zProto.enDao.XIAPAI_WEI_DAO:
			SetImage (mCacheEndList, mEndImage);
			break;
		default:									
			break;
		}

		//两道以上牌已上桌，剩余牌自动归属最后一道
		int iPutCardNum = 0;
		if (mCacheHeadList.Count > 0)
			iPutCardNum++;
		if (mCacheMidList.Count > 0)
			iPutCardNum++;
		if (mCacheEndList.Count > 0)
			iPutCardNum++;
		
		// When at least two rows hold cards, the hand's remaining cards become the selection and
		// are sent to each empty row. For example, with head (3) and middle (5) placed, the 5
		// cards left go to row 2 as a WEI_DAO check. With all three rows full, no call is made.
		if (iPutCardNum >= 2) {
			//当前卡组剩余的牌
			for (int i = 0; i < mPoker13CardDataList.Count; ++i) {
				mSelectedICardList.Add (mPoker13CardDataList [i]);
			}

			if (mCacheHeadList.Count == 0)  // 下牌到头道
				DoPokerCardOutPut (0);
			if (mCacheMidList.Count == 0)  // 下牌到中道
				DoPokerCardOutPut (1);
			if (mCacheEndList.Count == 0)  // 下牌到尾道
				DoPokerCardOutPut (2);
		}

		// An empty hand means all 13 cards are placed, so the finish panel with the three rows
		// replaces the hand panel.
		if (mPoker13CardDataList.Count <= 0) {
			bool bMingPai = false;
			Poker13CardSubRule rule = GetPoker13CardSubRule ();
			if (rule != null) {
				bMingPai = rule.IsMingPai ();
			}
			
			mFinishMingPaiButton.gameObject.SetActive (bMingPai);

			if (mCards != null) {
				mCards.SetActive (false);
			}

			if (mShowCards != null) {
				mShowCards.SetActive (false);
			}

			if (mFinishCards != null) {
				mFinishCards.SetActive (true);
			}

			SetImage (mCacheHeadList, mFinishHeadImage);
			SetImage (mCacheMidList, mFinishMidImage);
			SetImage (mCacheEndList, mFinishEndImage);
		}
	}

	/// <summary>
	/// CancelOpt restores the dealt hand and clears the rows. The new filter list then resets the
	/// tip buttons.
	/// </summary>
	public void QueryNoticeCallback (Poker13zProto.FilterCardMsg[] filterCardList)
	{
		CancelOpt ();

		DoFilterCard (filterCardList);
	}

	/// <summary>
	/// Re-sorts the hand with ShellSort and remembers that choice for later redraws in DoCheckCard.
	/// The selection is dropped because DisplayPoker13Cards clears every item's selected state.
	/// </summary>
	private void HandleDaXiaoEvent ()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		mHuaSeButton.gameObject.SetActive (false);
		mDaXiaoButton.gameObject.SetActive (true);

		List<int> _sortList = PokerCardConfig.ShellSort (mPoker13CardDataList.ToArray ());
		mPoker13CardDataList.Clear ();
		mPoker13CardDataList.AddRange (_sortList);
		mSortType = enSortType.enSortType_1;

		DisplayPoker13Cards ();
		mSelectedICardList.Clear ();
	}


	/// <summary>
	/// The counterpart to HandleDaXiaoEvent: it uses ValueSort and sort type 0 and switches which
	/// sort button is visible.
	/// </summary>
	private void HandleHuaSeEvent ()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		mHuaSeButton.gameObject.SetActive (true);
		mDaXiaoButton.gameObject.SetActive (false);

		List<int> _sortList = PokerCardConfig.ValueSort (mPoker13CardDataList.ToArray ());
		mPoker13CardDataList.Clear ();
		mPoker13CardDataList.AddRange (_sortList);
		mSortType = enSortType.enSortType_0;

		DisplayPoker13Cards ();
		mSelectedICardList.Clear ();
	}


	private void HandleOneKeyEvent ()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		// The rows are cleared before the request, because DoOneKeyPutCarg later appends the
		// server's rows to them.
		mSelectedICardList.Clear ();

		mCacheHeadList.Clear ();
		mCacheMidList.Clear ();
		mCacheEndList.Clear ();

		GetPoker13CardSubRule ().SendOneKeyReq ();
	}

	/// <summary>
	/// Returns to the hand panel. SetDisplayCards reloads mOriginalDataArray, which also clears the
	/// selection, rows and tip counters, and then the arranging-row images are hidden.
	/// </summary>
	private void CancelOpt ()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		if (mCards != null) {
			mCards.SetActive (true);
		}

		if (mShowCards != null) {
			mShowCards.SetActive (false);
		}

		if (mFinishCards != null) {
			mFinishCards.SetActive (false);
		}

		SetDisplayCards (mOriginalDataArray);

		for (int i = 0; i < mHeadImage.Length; ++i) {
			mHeadImage [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < mMidImage.Length; ++i) {
			mMidImage [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < mEndImage.Length; ++i) {
			mEndImage [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Only sends the request and leaves the board unchanged here. The reset is done by
	/// QueryNoticeCallback.
	/// </summary>
	private void HandleFinishCancelEvent ()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		GetPoker13CardSubRule ().SendQueryNoticeReq ();
	}

	/// <summary>
	/// Marks the player's own cards as visible and sends the MINGPAI show request with the three
	/// current rows.
	/// </summary>
	private void HandleFinishMingPaiEvent ()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		if (mMingPaiImageMaster != null) {
			//玩家自已可以见牌
			mMingPaiImageMaster.gameObject.SetActive (true);
		}

		GetPoker13CardSubRule ().SendShowGameReq (Poker13zProto.enShowType.enShowType_MINGPAI, mCacheHeadList.ToArray (), mCacheMidList.ToArray (), mCacheEndList.ToArray ());
	}

	private void HandleChangeEvent ()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		GetPoker13CardSubRule ().SendQueryNoticeReq ();
	}

	/// <summary>
	/// Hides both change buttons first, then sends the NOCHANGE show request with the rows as they
	/// are.
	/// </summary>
	private void HandleNoChangeEvent ()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		if (mChangeButton != null) {
			mChangeButton.gameObject.SetActive (false);
		}

		if (mNoChangeButton != null) {
			mNoChangeButton.gameObject.SetActive (false);
		}

		//不用换牌，发送不换的协议命令
		GetPoker13CardSubRule ().SendShowGameReq (Poker13zProto.enShowType.enShowType_NOCHANGE, mCacheHeadList.ToArray (), mCacheMidList.ToArray (), mCacheEndList.ToArray ());
	}

	/// <summary>
	/// Plays no button sound, unlike the other handlers. It hides the own-view marker and sends the
	/// QUEREN show request with the three rows.
	/// </summary>
	private void HandleFinishOkEvent ()
	{
		if (mMingPaiImageMaster != null) {
			//点确定摆牌，自己的牌又见不到了
			mMingPaiImageMaster.gameObject.SetActive (false);
		}

		//双确认摆牌的协议
		GetPoker13CardSubRule ().SendShowGameReq (Poker13zProto.enShowType.enShowType_QUEREN, mCacheHeadList.ToArray (), mCacheMidList.ToArray (), mCacheEndList.ToArray ());
	}

	private void HandleRuleCardButtonEvent (GameObject obj)
	{
		Button btn = obj.GetComponent<Button> ();
		if (btn != null) {
			// A non-interactable button is ignored. A missing Button component does not block the
			// tap.
			if (!btn.interactable) {
				return;
			}
		}

		// The object name is the tip index; int.Parse throws on a non-numeric name. An index
		// outside 0 to 7 keeps the CT_1DOUBLE default.
		int iIndex = int.Parse (obj.name);
		Poker13zProto.enCardType _cardType = Poker13zProto.enCardType.CT_1DOUBLE;

		//(0  - 7)
		switch (iIndex) {
		case 0:
			_cardType = Poker13zProto.enCardType.CT_1DOUBLE;
			break;
		case 1:
			_cardType = Poker13zProto.enCardType.CT_2DOUBLE;
			break;
		case 2:
			_cardType = Poker13zProto.enCardType.CT_3T;
			break;
		case 3:
			_cardType = Poker13zProto.enCardType.CT_5STRAIGHT;
			break;
		case 4:
			_cardType = Poker13zProto.enCardType.CT_5FLUSH;
			break;
		case 5:
			_cardType = Poker13zProto.enCardType.CT_3T_1DOUBLE;
			break;
		case 6:
			_cardType = Poker13zProto.enCardType.CT_4T_SINGLE;
			break;
		case 7:
			_cardType = Poker13zProto.enCardType.CT_5STRAIGHT_FLUSH;
			break;
		default:
			break;
		}

		LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

		int iCardTypeId = (int)_cardType;

		Poker13zProto.CardUnit[] _matchArray = null;

		// Finds the server's card list for the tapped type. If the type is absent from
		// mFilterCardMsg, _matchArray stays null.
		for (int i = 0; i < mFilterCardMsg.Length; ++i) {
			if (mFilterCardMsg [i].type == iCardTypeId) {
				_matchArray = mFilterCardMsg [i].cardList;
				break;
			}
		}

		// The counters cycle through the combinations. With 2 matches, successive taps give 0, 1,
		// then the counter is reset to 0 and gives 0, 1 again. A type ID outside 1 to 9 always
		// uses index 0.
		int cardIndex = iCardTypeId - 1;
		int iMacthID = 0;
		if (cardIndex >= 0 && cardIndex < 9)
		{
			if (mTipArray[cardIndex] < _matchArray.Length)
			{
				//记录当前提示
				iMacthID = mTipArray[cardIndex];
				//自身增加
				mTipArray[cardIndex]++;
			}
			else
			{
				//循环计数，置0
				mTipArray[cardIndex] = 0;
				//当前提示设置为本种牌类型提示中的第1个
				iMacthID = mTipArray[cardIndex]++;
			}
		}

		// An empty match list reaches this point with index 0 and only logs an error, leaving the
		// selection unchanged.
		if (iMacthID < _matchArray.Length)
		{
			var _match = _matchArray [iMacthID];

			int[] _cardIdArray = _match.list;

			// Clears every selection first, then selects exactly the items whose server card ID is
			// in the chosen combination.
			for (int i = 0; i < mPokerCardButton.Length; ++i) {
				Poker13CardItem item = mPokerCardButton [i].GetComponent<Poker13CardItem> ();

				if (item != null) {
					if (item.IsSetlected ()) {
						item.UnSetlected ();
					}
				}
			}

			for (int i = 0; i < mPokerCardButton.Length; ++i) {
				Poker13CardItem item = mPokerCardButton [i].GetComponent<Poker13CardItem> ();

				if (item != null) {
					for (int j = 0; j < _cardIdArray.Length; ++j) {
						if (_cardIdArray [j] == item.mServerCardID) {
							if (!item.IsSetlected ())
								item.Setlected ();
							break;
						}
					}
				}
			}

			// mSelectedICardList is replaced only when the combination has cards, so it matches
			// the items just selected.
			if (_cardIdArray.Length > 0) {
				mSelectedICardList.Clear ();

				for (int i = 0; i < _cardIdArray.Length; ++i) {
					mSelectedICardList.Add (_cardIdArray [i]);
				}
			}
		}
		else
		{
            Debug.LogError ("iIndex : " + iMacthID + " is error !!!");
        }
	}

	private void HandlePokerCardButtonEvent (GameObject btn)
	{
		// Toggles one card and keeps mSelectedICardList in step. Removing an ID takes out only its
		// first occurrence.
		Poker13CardItem item = btn.GetComponent<Poker13CardItem> ();

		if (item != null) {
			if (item.IsSetlected ()) {
				item.UnSetlected ();

				mSelectedICardList.Remove (item.mServerCardID);

			} else {
				item.Setlected ();

				mSelectedICardList.Add (item.mServerCardID);
			}
		}
	}

	/// <summary>
	/// Dos the poker card output. 上牌摔牌
	/// </summary>
	/// <param name="iButtonId">I button identifier.</param>
	private void DoPokerCardOutPut (int iButtonId)
	{
		// Row 0 is the head and needs exactly 3 selected cards; rows 1 and 2 need exactly 5.
		// Tapping a row that already holds cards asks to take them back instead. The other two
		// rows are sent alongside the new one so the server can check the whole arrangement.
		Poker13CardSubRule rule = GetPoker13CardSubRule ();

		switch (iButtonId) {
		case 0:
			{
				if (mCacheHeadList.Count > 0) {
					rule.SendCheckReq (null, null, null, Poker13zProto.enDao.XIAPAI_SHOU_DAO);
				} else {
					if (mSelectedICardList.Count == 3) {
						rule.SendCheckReq (mSelectedICardList, mCacheMidList, mCacheEndList, Poker13zProto.enDao.SHOU_DAO);
					} else {
						// A wrong card count sends no request. It only posts a put-card error
						// message through the global game-message event.
						EventArgs_GameMessage args;

						args = new EventArgs_GameMessage ();
						args.mEventID = GlobalEventDef.EVENT_GLOBAL_PUTCARD_REEOR;
						args.mPutCardError = "当前牌不符合头道上牌标准! 头道只能上三张牌";

						LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, args);
					}			
				}
			}
			break;
		case 1:
			{
				if (mCacheMidList.Count > 0) {
					rule.SendCheckReq (null, null, null, Poker13zProto.enDao.XIAPAI_ZHONG_DAO);
				} else {
					if (mSelectedICardList.Count == 5) {
						rule.SendCheckReq (mCacheHeadList, mSelectedICardList, mCacheEndList, Poker13zProto.enDao.ZHONG_DAO);
					} else {
						EventArgs_GameMessage args;

						args = new EventArgs_GameMessage ();
						args.mEventID = GlobalEventDef.EVENT_GLOBAL_PUTCARD_REEOR;
						args.mPutCardError = "当前牌不符合中道上牌标准! 中道只能上五张牌";

						LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, args);
					}							
				}
			}
			break;
		case 2:
			{
				if (mCacheEndList.Count > 0) {
					rule.SendCheckReq (null, null, null, Poker13zProto.enDao.XIAPAI_WEI_DAO);
				} else {
					if (mSelectedICardList.Count == 5) {
						rule.SendCheckReq (mCacheHeadList, mCacheMidList, mSelectedICardList, Poker13zProto.enDao.WEI_DAO);
					} else {
						EventArgs_GameMessage args;

						args = new EventArgs_GameMessage ();
						args.mEventID = GlobalEventDef.EVENT_GLOBAL_PUTCARD_REEOR;
						args.mPutCardError = "当前牌不符合尾道上牌标准! 尾道只能上五张牌";

						LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, args);
					}	
				}
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The button's object name is the row index. Values other than 0, 1 or 2 fall through
	/// DoPokerCardOutPut's default case and do nothing.
	/// </summary>
	private void HandlePokerCardOutPutButtonEvent (GameObject obj)
	{
		int iIndex = int.Parse (obj.name);
		DoPokerCardOutPut (iIndex);
	}

}
