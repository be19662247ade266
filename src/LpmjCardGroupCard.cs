/*
 * Shows one card of a player's melded group. BindPlayer stores the player and looks up the
 * background, face and two flag images under the "Value" child. The two update methods then pick a
 * face sprite from the card ID and toggle the flags. BindPlayer must run first, since both updates
 * use the looked-up images and UpdateDisplay also reads the player's view ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class LpmjCardGroupCard : MonoBehaviour
{

    public Image mBackgroundImg;
    public Image mValueImage;
    public Image mChiFlag;
    public Image mBaoFlag;
    public LpmjPlayer mPlayer;

    private void ProcessChild()
    {
        // A missing child is logged rather than thrown, and the fields assigned after the failing
        // lookup keep their earlier values.
        try
        {
            mBackgroundImg = this.GetComponent<Image>();
            mValueImage = transform.FindChild("Value").GetComponent<Image>();
            mChiFlag = transform.FindChild("Value").FindChild("chiflag").GetComponent<Image>();
            Transform child = transform.FindChild("Value").FindChild("baoflag");
            mBaoFlag = child.GetComponent<Image>();
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }
       
    }

    public void BindPlayer(LpmjPlayer player)
    {
       mPlayer = player;
       ProcessChild();
    }

    public void UpdateResultDisplay(int iCardID, bool chiFlag, bool baoFlag)
    {
        // The high nibble selects the sprite set and the low nibble the face: ID 0x25 gives iValue
        // 2, iOffset 5 and the sprite "font_2_5".
        int iValue = (iCardID & 0xf0) >> 4;
        int iOffset = iCardID & 0x0f;
        Sprite oSprite = null;


        // The result view always uses the large font, whatever the player's view ID.
        oSprite = Resources.Load<Sprite>("Lpmj/font_big/font_" + iValue + "_" + iOffset);
        mValueImage.sprite = oSprite;

        mChiFlag.gameObject.SetActive(chiFlag);
        mBaoFlag.gameObject.SetActive(baoFlag);

    }

    public void UpdateDisplay(int iCardID, bool chiFlag, bool baoFlag)
    {
        // ID 0 hides the face and both flags and leaves the background showing; any other ID
        // shows the face again.
        if(iCardID == 0)
        {
            mValueImage.gameObject.SetActive(false);
            mChiFlag.gameObject.SetActive(false);
            mBaoFlag.gameObject.SetActive(false);
            return;
        }
        mValueImage.gameObject.SetActive(true);
        int iValue = (iCardID & 0xf0) >> 4;
        int iOffset = iCardID & 0x0f;
        Sprite oSprite = null;


        // View 0 uses the large font, views 1 and 3 the side font and view 2 the small font. Any
        // other view ID leaves oSprite null, which clears the face.
        if (mPlayer.mViewID == 0)
        {
            oSprite = Resources.Load<Sprite>("Lpmj/font_big/font_" + iValue + "_" + iOffset);
        }
        else if(mPlayer.mViewID == 1)
        {
            oSprite = Resources.Load<Sprite>("Lpmj/font_small_side/font_" + iValue + "_" + iOffset);
        }
        else if(mPlayer.mViewID == 2)
        {
            oSprite = Resources.Load<Sprite>("Lpmj/font_small/font_" + iValue + "_" + iOffset);
        }
        else if(mPlayer.mViewID == 3)
        {
            oSprite = Resources.Load<Sprite>("Lpmj/font_small_side/font_" + iValue + "_" + iOffset);
        }
        mValueImage.sprite = oSprite;

        mChiFlag.gameObject.SetActive(chiFlag);
        mBaoFlag.gameObject.SetActive(baoFlag);
    }
}
