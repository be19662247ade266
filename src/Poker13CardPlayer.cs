/*
 * Drives one seat's view at the card table. SetHeadDisplay stores the member's data in mData and
 * passes it to the Poker13CardPlayerHead. The phase methods SetMatchingCard, SetFinsihCard,
 * SetMingPaiCard and DisplayCompareCard then switch which status panels are active. During
 * comparison, DisplayCompareHeadImage, DisplayCompareMidImage and DisplayCompareEndImage each draw
 * one row of mS* card images and show that row's score and hand type through ProccessScore, using
 * rows 0, 1 and 2. Every card row is drawn by DisplayCompareImage, which reads the house card from
 * the current table's sub-rule. Clear and HiddenScore return the rows and score widgets to their
 * hidden default state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientProto;
using Poker13zProto;

public class Poker13CardPlayer : MonoBehaviour
{
    public Poker13CardPlayerHead mPoker13CardPlayerHead;

    public GameObject mIsReadyObj;

	[SerializeField]
	private GameObject mNoMingPaiObj;
	[SerializeField]
	private GameObject mPeiPaiZhongObj;
	[SerializeField]
	private GameObject mFinsihObj;
	[SerializeField]
	private GameObject mMingPaiObj;

	[SerializeField]
	private GameObject mCompareCardObj;

	/// <summary>
	/// ProccessScore indexes mAddNumber and mCutNumber by row index 0, 1 or 2, so each array needs
	/// three entries once all three rows are shown. mAddNumber displays positive scores and
	/// mCutNumber displays zero or negative ones.
	/// </summary>
	[SerializeField]
	private Poker13CardNumber[] mAddNumber;
	[SerializeField]
	private Poker13CardNumber[] mCutNumber;

	/// <summary>
	/// The mS* images are the card rows shown during comparison, and Clear resets them. The mM*
	/// images below are filled only by SetMingPaiCard, and Clear never touches them.
	/// </summary>
	[SerializeField]
	private Image[] mSHeadImage;
	[SerializeField]
	private Image[] mSMidImage;
	[SerializeField]
	private Image[] mSEndImage;

	/// <summary>
	/// There is one type badge per row. The first child of each badge holds the Image that receives
	/// the hand-type sprite.
	/// </summary>
	[SerializeField]
	private Image[] mTypeImage;

	[SerializeField]
	private Image[] mMHeadImage;
	[SerializeField]
	private Image[] mMMidImage;
	[SerializeField]
	private Image[] mMEndImage;

	[SerializeField]
	private Image mMingPaiImage;

	[SerializeField]
	private GameObject mShootObj;
	[SerializeField]
	private GameObject mBeShootObj;
	[SerializeField]
	private GameObject mHongBoLangObj;

    /// <summary>
    /// Only SetHeadDisplay assigns this field. GetData, GetChairID and the log lines in the
    /// Do*Effect methods read it, so SetHeadDisplay must run first.
    /// </summary>
    private Poker13CardPlayerHeadData mData;

    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Drops every serialized reference, clearing each array's elements before the array itself.
    /// The arrays are read through Length here, so they must be non-null at destroy time.
    /// </summary>
    void OnDestroy()
    {
        mPoker13CardPlayerHead = null;

        mIsReadyObj = null;

        mNoMingPaiObj = null;
        mPeiPaiZhongObj = null;
        mFinsihObj = null;
        mMingPaiObj = null;
        mCompareCardObj = null;

        for (int i = 0; i < mAddNumber.Length; i++)
        {
            mAddNumber[i] = null;
        }
        mAddNumber = null;

        for (int i = 0; i < mCutNumber.Length; i++)
        {
            mCutNumber[i] = null;
        }
        mCutNumber = null;

        for (int i = 0; i < mSHeadImage.Length; i++)
        {
            mSHeadImage[i] = null;
        }
        mSHeadImage = null;

        for (int i = 0; i < mSMidImage.Length; i++)
        {
            mSMidImage[i] = null;
        }
        mSMidImage = null;

        for (int i = 0; i < mSEndImage.Length; i++)
        {
            mSEndImage[i] = null;
        }
        mSEndImage = null;

        for (int i = 0; i < mTypeImage.Length; i++)
        {
            mTypeImage[i] = null;
        }
        mTypeImage = null;

        for (int i = 0; i < mMHeadImage.Length; i++)
        {
            mMHeadImage[i] = null;
        }
        mMHeadImage = null;

        for (int i = 0; i < mMMidImage.Length; i++)
        {
            mMMidImage[i] = null;
        }
        mMMidImage = null;

        for (int i = 0; i < mMEndImage.Length; i++)
        {
            mMEndImage[i] = null;
        }
        mMEndImage = null;

        mMingPaiImage = null;

        mShootObj = null;
        mBeShootObj = null;
        mHongBoLangObj = null;
    }

	/// <summary>
	/// 隐藏分数.
	/// </summary>
	public void HiddenScore()
	{
		// Hides the same score widgets as the end of Clear, but leaves the card rows and status
		// panels as they are.
		for (int i = 0; i < mTypeImage.Length; i++)
		{
			mTypeImage[i].gameObject.SetActive(false);
		}
		
		for (int i = 0; i < mAddNumber.Length; i++)
		{
			mAddNumber[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < mCutNumber.Length; i++)
		{
			mCutNumber[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 清除选牌界面.
	/// </summary>
	public virtual void Clear()
	{
		if (mMingPaiObj != null)
		{
			mMingPaiObj.SetActive(false);
		}

		if (mNoMingPaiObj != null)
		{
			mNoMingPaiObj.SetActive(false);
		}

		if (mPeiPaiZhongObj != null)
		{
			mPeiPaiZhongObj.SetActive(false);
		}

		if (mFinsihObj != null)
		{
			mFinsihObj.SetActive(false);
		}

		// Each comparison card goes back to the default sprite in full white. This also undoes the
		// grey tint that DisplayCompareImage puts on the house card.
		Sprite defaultSprite = PokerCardConfig.GetDefaultSprite();
		for (int i = 0; i < mSHeadImage.Length; i++)
		{
			mSHeadImage[i].sprite = defaultSprite;
			mSHeadImage[i].color = new Color(1,1,1,1);
		}

		for (int i = 0; i < mSMidImage.Length; i++)
		{
			mSMidImage[i].sprite = defaultSprite;
			mSMidImage[i].color = new Color(1,1,1,1);
		}

		for (int i = 0; i < mSEndImage.Length; i++)
		{
			mSEndImage[i].sprite = defaultSprite;
			mSEndImage[i].color = new Color(1,1,1,1);
		}

		if (mCompareCardObj != null)
		{
			mCompareCardObj.SetActive(false);
		}
		
		for (int i = 0; i < mTypeImage.Length; i++)
		{
			mTypeImage[i].gameObject.SetActive(false);
		}
		
		for (int i = 0; i < mAddNumber.Length; i++)
		{
			mAddNumber[i].gameObject.SetActive(false);
		}
		
		for (int i = 0; i < mCutNumber.Length; i++)
		{
			mCutNumber[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 播放射.
	/// </summary>
	public void DoBeShootEffect()
	{
        // The log reads mData.mName, so SetHeadDisplay must have run first. The effect plays only
        // if mBeShootObj carries a ParticleSystem.
        Debug.Log("DoBeShootEffect : " + mData.mName);
		if (mBeShootObj != null)
		{
			ParticleSystem m_ParticleSystem = mBeShootObj.GetComponent<ParticleSystem>();
			if (m_ParticleSystem != null)
			{
				m_ParticleSystem.Play();
			}
		}
	}

	/// <summary>
	/// 播放射.
	/// </summary>
	public void DoShootEffect()
	{
        Debug.Log("DoShootEffect : " + mData.mName);
		if (mShootObj != null)
		{
			ParticleSystem m_ParticleSystem = mShootObj.GetComponent<ParticleSystem>();
			if (m_ParticleSystem != null)
			{
				m_ParticleSystem.Play();
			}
		}
	}

	/// <summary>
	/// 播放红包浪.
	/// </summary>
	public void DoHongBoLangEffect()
	{
        Debug.Log("DoHongBoLangEffect : " + mData.mName);
		if (mHongBoLangObj != null)
		{
			ParticleSystem m_ParticleSystem = mHongBoLangObj.GetComponent<ParticleSystem>();
			if (m_ParticleSystem != null)
			{
				m_ParticleSystem.Play();
			}
		}
	}

	/// <summary>
	/// 被红包浪.
	/// </summary>
	public void DoBeHongBoLangEffect()
	{
        // Only logs. No effect object is played for this case.
        Debug.Log("DoBeHongBoLangEffect : " + mData.mName);
	}

    public Poker13CardPlayerHeadData GetData()
    {
        return mData;
    }

    public int GetChairID()
    {
        return mData.mChair;
    }

    public bool CanPlay()
    {
        // A seat counts as playable while its head object is active.
        // Poker13CardPlayerHead.SetDisplay activates that object, so the result depends on
        // SetHeadDisplay having run or on the head starting active.
        return mPoker13CardPlayerHead.gameObject.activeSelf;
    }

    public void SetHeadScore(int iScore)
    {
        mPoker13CardPlayerHead.SetDisplayScore(iScore);
    }

    public void SetHeadDisplay(RoomMember roomMember, string strOwnId)
    {
        Poker13CardPlayerHeadData data = new Poker13CardPlayerHeadData();
        data.mChair = roomMember.chair;
        data.mID = roomMember.id;
        data.mIP = roomMember.ip;
        data.mName = roomMember.name;

        // strOwnId must not be null, since Equals is called on it. A match marks this seat as the
        // room master.
        data.bIsRoomMaster = strOwnId.Equals(data.mID);
        data.mImageUrl = roomMember.icon;
        mData = data;

        mPoker13CardPlayerHead.SetDisplay(data);

        if (mIsReadyObj != null)
        {
            mIsReadyObj.SetActive(roomMember.bReady);
        }

        // A ready member raises the global ready event with its id on every call, so showing the
        // same ready member again raises the event again.
        if (roomMember.bReady)
        {
            EventArgs_GameReady args = new EventArgs_GameReady();
            args.mUserid = roomMember.id;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAME_READY, args);
        }
    }

    public void SetReady(bool bIsReady)
    {
        if (mIsReadyObj != null)
        {
            mIsReadyObj.SetActive(bIsReady);
        }
    }

	/// <summary>
	/// 先配牌
	/// </summary>
	public void SetMatchingCard()
	{
		// Of the four status panels, SetFinsihCard differs from this state only by showing
		// mFinsihObj in place of mPeiPaiZhongObj.
		if (mMingPaiObj != null)
		{
			mMingPaiObj.SetActive(false);
		}
		
		if (mNoMingPaiObj != null)
		{
			mNoMingPaiObj.SetActive(true);
		}	

		if (mPeiPaiZhongObj != null)
		{
			mPeiPaiZhongObj.SetActive(true);
		}
		
		if (mFinsihObj != null)
		{
			mFinsihObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// 显示明牌
	/// </summary>
	public void SetMingPaiCard(PlayerDaoList playerDao)
	{
		if (mMingPaiObj != null)
		{
			mMingPaiObj.SetActive(true);
		}
		
		if (mNoMingPaiObj != null)
		{
			mNoMingPaiObj.SetActive(false);
		}

		if (mPeiPaiZhongObj != null)
		{
			mPeiPaiZhongObj.SetActive(false);
		}
		
		if (mFinsihObj != null)
		{
			mFinsihObj.SetActive(false);
		}

		// The three arrays are copied into lists because DisplayCompareImage takes a List. Each
		// list must hold at least as many cards as the matching mM* image array, or be empty so
		// the row stays as it was.
		List<int> frontList = new List<int>();
		for (int i = 0; i < playerDao.firstList.Length; i++)
		{
			frontList.Add(playerDao.firstList[i]);
		}
		
		List<int> midList = new List<int>();
		for (int i = 0; i < playerDao.middleList.Length; i++)
		{
			midList.Add(playerDao.middleList[i]);
		}
		
		List<int> backList = new List<int>();
		for (int i = 0; i < playerDao.lastList.Length; i++)
		{
			backList.Add(playerDao.lastList[i]);
		}

		DisplayCompareImage(frontList, mMHeadImage);
		DisplayCompareImage(midList, mMMidImage);
		DisplayCompareImage(backList, mMEndImage);
	}
	
	/// <summary>
	/// 配牌完成，牌墩显示
	/// </summary>
	public void SetFinsihCard()
	{
		if (mMingPaiObj != null)
		{
			mMingPaiObj.SetActive(false);
		}
		
		
		if (mNoMingPaiObj != null)
		{
			mNoMingPaiObj.SetActive(true);
		}	

		if (mPeiPaiZhongObj != null)
		{
			mPeiPaiZhongObj.SetActive(false);
		}
		
		if (mFinsihObj != null)
		{
			mFinsihObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// 开始比牌，显示牌墩.
	/// </summary>
	public void DisplayCompareCard(bool bIsMingPai)
	{
		// All four status panels are hidden before the comparison panel is shown. mMingPaiImage
		// follows bIsMingPai.
		if (mMingPaiObj != null)
		{
			mMingPaiObj.SetActive(false);
		}
		
		
		if (mNoMingPaiObj != null)
		{
			mNoMingPaiObj.SetActive(false);
		}	
		
		if (mPeiPaiZhongObj != null)
		{
			mPeiPaiZhongObj.SetActive(false);
		}

		if (mFinsihObj != null)
		{
			mFinsihObj.SetActive(false);
		}

		if (mCompareCardObj != null)
		{
			mCompareCardObj.SetActive(true);
		}

		if (mMingPaiImage != null)
		{
			mMingPaiImage.gameObject.SetActive(bIsMingPai);
		}
	}

	/// <summary>
	/// Shows one row's score and hand type. A positive score goes to mAddNumber[index], and zero or
	/// a negative score goes to mCutNumber[index]. For example, index 1 with iScore -2 hides
	/// mAddNumber[1] and shows mCutNumber[1] set to -2. Every type badge is hidden first, so after
	/// the head, mid and end calls only the last row's badge remains visible, while all three
	/// number widgets stay shown.
	/// </summary>
	private void ProccessScore(
		int iScore, 
		int iCardType, 
		int index)
	{
		// 先设置加减分
		if (iScore > 0)
		{
			mCutNumber[index].gameObject.SetActive(false);
			mAddNumber[index].SetNumber(iScore);
			mAddNumber[index].gameObject.SetActive(true);
		}
		else
		{
			mAddNumber[index].gameObject.SetActive(false);
			mCutNumber[index].SetNumber(iScore);
			mCutNumber[index].gameObject.SetActive(true);
		}

		// 获取Type了
		for (int i = 0; i < mTypeImage.Length; i++)
		{
			mTypeImage[i].gameObject.SetActive(false);
		}
		
		// An index past the end of mTypeImage leaves every badge hidden.
		if (index < mTypeImage.Length)
		{
			mTypeImage[index].gameObject.SetActive(true);
			Image imageType = mTypeImage[index].gameObject.transform.GetChild(0).GetComponent<Image>();
			if (imageType != null)
			{
				imageType.sprite = PokerCardConfig.GetPoker13CardType((enCardType)iCardType);
			}
		}
	}
	
	/// <summary>
	/// Displayes the compare head image.
	/// </summary>
	/// <param name="array">Array.</param>
	public void DisplayCompareHeadImage(
		int[] array, 
		int iScore, 
		int iCardType)
	{
		// Copies the row into a list, draws it on mSHeadImage and shows its score on row 0. The
		// mid and end variants below differ only in the image array and row index 1 or 2.
		List<int> list = new List<int>();
		for (int i = 0; i < array.Length; i++)
		{
			list.Add(array[i]);
		}
		DisplayCompareImage(list, mSHeadImage);

		ProccessScore(
			iScore, 
			iCardType,
			0);
	}
	
	/// <summary>
	/// Displayes the compare mid image.
	/// </summary>
	/// <param name="array">Array.</param>
	public void DisplayCompareMidImage(
		int[] array, 
		int iScore, 
		int iCardType)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < array.Length; i++)
		{
			list.Add(array[i]);
		}
		DisplayCompareImage(list, mSMidImage);

		ProccessScore(
			iScore, 
			iCardType,
			1);
	}
	
	/// <summary>
	/// Displayes the compare end image.
	/// </summary>
	/// <param name="array">Array.</param>
	public void DisplayCompareEndImage(
		int[] array, 
		int iScore, 
		int iCardType)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < array.Length; i++)
		{
			list.Add(array[i]);
		}
		DisplayCompareImage(list, mSEndImage);

		ProccessScore(
			iScore, 
			iCardType,
			2);
	}
	
	/// <summary>
	/// Displayes the compare image.
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="imageArray">Image array.</param>
	private void DisplayCompareImage(
		List<int> list,
		Image[] imageArray)
	{
        // The house card is read from the current table's Poker13CardSubRule on every call, so a
        // table with that sub-rule must be available.
        Table table = LMMonoSingleton<TableManager>.GetInstance().GetTable();
        Poker13CardSubRule subRule = table.GetTableSubRule<Poker13CardSubRule>();

		int iHouseCardID = subRule.GetHouseCardID();
		bool bHasHouseCard = subRule.HasHouseCard();

		// An empty list leaves the row unchanged. Otherwise list[i] is read for each image, so the
		// list needs at least imageArray.Length entries, and any extra cards are ignored.
		if (list.Count > 0)
		{
			for (int i = 0; i < imageArray.Length; i++)
			{
				enPokerCard m_enPokerSuit = PokerCardConfig.GetPokerSuit(list[i]);
				enPokerCard_Num m_enPokerNum = PokerCardConfig.GetPokerNum(list[i]);
				
				Sprite m_Sprite = PokerCardConfig.GetSprite(m_enPokerSuit , m_enPokerNum);
				// A card with no sprite keeps the image's previous sprite and colour.
				if (m_Sprite != null)
				{
					imageArray[i].sprite = m_Sprite;

					// The card matching the house card ID is tinted grey at 125/255 (about 0.49
					// per channel), but only when the rule has a house card. All other cards are
					// reset to white.
					if (iHouseCardID == list[i] && bHasHouseCard)
					{
						imageArray[i].color = new Color(125f/255,125f/255,125f/255, 1);
					}
					else
					{
						imageArray[i].color = new Color(1,1,1,1);
					}
				}
			}
		}
	}
}
