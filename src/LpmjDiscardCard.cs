/*
 * Shows one tile in a player's discard area. The sprite is chosen from the card value and the
 * player's view, and the tile is marked when it equals the table's magic card. When it is that
 * player's newest discard, the table's single last-discard marker moves onto it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LpmjDiscardCard : MonoBehaviour {

    public GameObject mBaoFlag;
    public GameObject mLastFlag;
    public Image mValue;
    public int mCardValue;


    private LpmjPlayer mPlayer;

    public void ProcessChild()
    {
        mValue = transform.FindChild("Value").GetComponent<Image>();
        mBaoFlag = transform.FindChild("Value").FindChild("baoflag").gameObject;
        mLastFlag = transform.FindChild("Value").FindChild("lastflag").gameObject;
        mLastFlag.SetActive(false);
    }

    public void BindPlayer(LpmjPlayer player)
    {
        mPlayer = player;
    }

    public void SetDisplay(int card)
    {
        mCardValue = card;
        // Before ProcessChild has run there is no image, so only the value is stored.
        if (mValue == null)
            return;
        int iValue = (card & 0xf0) >> 4;
        int iOffset = card & 0x0f;
        Sprite oSprite = null;
        // Even view IDs use the small font and odd ones the side font; the nibble split matches
        // the card-group cards.
        if (mPlayer.mViewID % 2 == 0)
        {
            oSprite = Resources.Load<Sprite>("Lpmj/font_small/font_" + iValue + "_" + iOffset);
        }
        else
        {
            oSprite = Resources.Load<Sprite>("Lpmj/font_small_side/font_" + iValue + "_" + iOffset);
        }
        mValue.sprite = oSprite;
        try
        {
            if (card == mPlayer.mLpmjTable.mMagicCard)
            {
                mBaoFlag.gameObject.SetActive(true);
            }
            else
            {
                mBaoFlag.gameObject.SetActive(false);
            }

            gameObject.SetActive(true);

            // Picks the slot holding the newest discard: with 7 discards and 20 slots that is slot
            // 6, and with 25 discards it is slot 19.
            LpmjDiscardCard iLastDiscardCard = mPlayer.mDiscardRoot.mDiscardCardList[Mathf.Min(mPlayer.mDiscardCardList.Count - 1, mPlayer.mDiscardRoot.mDiscardCardList.Count - 1)];
            if (mPlayer.mChairID == mPlayer.mLpmjTable.mLastDiscardUser && this == iLastDiscardCard)
            {
                if (mPlayer.mLpmjTable.mLastDiscardFlag != null)
                    mPlayer.mLpmjTable.mLastDiscardFlag.SetActive(false);
                mLastFlag.SetActive(true);
                mPlayer.mLpmjTable.mLastDiscardFlag = mLastFlag;
            }
            else
            {
                mLastFlag.SetActive(false);
            }
        }
        catch(System.Exception e)
        {
            Debug.LogError(e);
        }
    }
}
