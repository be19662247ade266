/*
 * Builds and refreshes the grid of discard slots for one player. BindPlayer hides the prefab and
 * takes its anchored position as the grid origin. According to the player's view ID, it clones 20
 * slots laid out in two lines of ten and appends them to mDiscardCardList in the order discards
 * fill them. UpdateDisplay then maps the player's discards onto those slots and hides the unused
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LpmjDiscardRoot : MonoBehaviour
{
    private LpmjPlayer mPlayer;
    public GameObject mPrefab;
    private Vector3 mBeginPos;
    public List<LpmjDiscardCard> mDiscardCardList;
    private Vector2[] mSzSize = new Vector2[4];

    public void BindPlayer(LpmjPlayer player)
    {
        mPlayer = player;
        Image iImage = mPrefab.GetComponent<Image>();
        // The prefab is hidden before cloning, so every clone starts inactive until
        // LpmjDiscardCard.SetDisplay activates it.
        mPrefab.SetActive(false);
        mBeginPos = iImage.rectTransform.anchoredPosition;
        // Slot pitch per view: views 0 and 2 step 41 by 58, and views 1 and 3 step 55 by 36.
        mSzSize[0] = new Vector2(41, 58);
        mSzSize[1] = new Vector2(55, 36);
        mSzSize[2] = new Vector2(41, 58);
        mSzSize[3] = new Vector2(55, 36);

        if (mPlayer.mViewID == 0)
        {
            CreatePreloadView0();
        }
        else if(mPlayer.mViewID == 1)
        {
            CreatePreloadView1();
        }
        else if (mPlayer.mViewID == 2)
        {
            CreatePreloadView2();
        }
        else
        {
            CreatePreloadView3();
        }
    }

    private void CreatePreloadView3()
    {
        // Only the first two lists are filled, so 20 slots result, and each list holds one column.
        var aListArray = new List<LpmjDiscardCard>[4];
        for(int q = 0; q < aListArray.Length; q ++)
        {
            aListArray[q] = new List<LpmjDiscardCard>();
        }

        for(int l = 0; l < 2;l ++)
        {
            for(int c = 0 ; c < 10;c ++)
            {
                LpmjDiscardCard iCard = GenerateNew();
                aListArray[l].Add(iCard);
                Image oImage = iCard.GetComponent<Image>();
                var iRectTransform = oImage.rectTransform;
                // Columns run right from the origin and cards run down: column 1, card 2 sits at
                // (x + 55, y - 72).
                var x = mBeginPos.x + l * mSzSize[3].x;
                var y = mBeginPos.y - c * mSzSize[3].y;
                iRectTransform.anchoredPosition = new Vector3(x, y);
            }
        }

        for(int a = 0;a < aListArray.Length;a ++)
        {
            mDiscardCardList.AddRange(aListArray[a]);
        }
    }

    private LpmjDiscardCard GenerateNew()
    {
        // Parenting with worldPositionStays false keeps the prefab's local layout so
        // anchoredPosition can be set directly. ProcessChild then caches the images that
        // SetDisplay needs.
        GameObject iCardObj = GameObject.Instantiate(mPrefab) as GameObject;
        iCardObj.transform.SetParent(transform, false);
        LpmjDiscardCard iCard = iCardObj.GetComponent<LpmjDiscardCard>();
        iCard.ProcessChild();
        iCard.BindPlayer(mPlayer);
        return iCard;
    }

    private void CreatePreloadView2()
    {
        var aListArray = new List<LpmjDiscardCard>[3];
        for (int q = 0; q < aListArray.Length; q++)
        {
            aListArray[q] = new List<LpmjDiscardCard>();
        }

        for (int l = 0; l < 2; l++)
        {
            for (int c = 0; c < 10; c++)
            {
                LpmjDiscardCard iCard = GenerateNew();
                aListArray[l].Add(iCard);
                Image oImage = iCard.GetComponent<Image>();
                var iRectTransform = oImage.rectTransform;
                // Rows run down and cards run left from the origin, so slot 12 (row 1, card 2)
                // sits at (x - 82, y - 58).
                var x = mBeginPos.x - c * mSzSize[2].x;
                var y = mBeginPos.y - l * mSzSize[2].y;
                iRectTransform.anchoredPosition = new Vector3(x, y);
            }
        }

        for (int a = 0; a < aListArray.Length; a++)
        {
            mDiscardCardList.AddRange(aListArray[a]);
        }

    }

    private void CreatePreloadView1()
    {
        var aListArray = new List<LpmjDiscardCard>[4];
        for (int q = 0; q < aListArray.Length; q++)
        {
            aListArray[q] = new List<LpmjDiscardCard>();
        }

        for (int l = 0; l < 2; l++)
        {
            // Columns run left and cards run up. They are created from the far end and then
            // reversed, so each list starts at the origin and slot 3 sits at (x, y + 108).
            for (int c = 9; c >= 0; c--)
            {
                LpmjDiscardCard iCard = GenerateNew();
                aListArray[l].Add(iCard);
                Image oImage = iCard.GetComponent<Image>();
                var iRectTransform = oImage.rectTransform;
                var x = mBeginPos.x - l * mSzSize[1].x;
                var y = mBeginPos.y + c * mSzSize[1].y;
                iRectTransform.anchoredPosition = new Vector2(x, y);
            }
            aListArray[l].Reverse();
        }

        for (int a = 0; a < aListArray.Length; a++)
        {
            mDiscardCardList.AddRange(aListArray[a]);
        }
    }

    private void CreatePreloadView0()
    {

        var aListArray = new List<LpmjDiscardCard>[3];
        for (int q = 0; q < aListArray.Length; q++)
        {
            aListArray[q] = new List<LpmjDiscardCard>();
        }

        // The second row is built first, but lists are appended by index. Slots 0–9 are therefore
        // the origin row, and slot 13 sits at (x + 123, y + 58).
        for (int l = 1; l >= 0; l--)
        {
            for (int c = 0; c < 10; c++)
            {
                LpmjDiscardCard iCard = GenerateNew();
                aListArray[l].Add(iCard);
                Image oImage = iCard.GetComponent<Image>();
                var iRectTransform = oImage.rectTransform;
                var x = mBeginPos.x + c * mSzSize[0].x;
                var y = mBeginPos.y + l * mSzSize[0].y;
                iRectTransform.anchoredPosition = new Vector3(x, y);
            }
        }

        for (int a = 0; a < aListArray.Length; a++)
        {
            mDiscardCardList.AddRange(aListArray[a]);
        }
    }


    public void UpdateDisplay()
    {
        for (int i = 0; i < mDiscardCardList.Count; i++)
        {
            // When the player has more discards than slots, the index shifts so the newest ones
            // show: 25 discards on 20 slots put discards 5–24 in slots 0–19.
            if (i >= mPlayer.mDiscardCardList.Count)
            {
                mDiscardCardList[i].gameObject.SetActive(false);
            }
            else
            {
                mDiscardCardList[i].SetDisplay(mPlayer.mDiscardCardList[i + Mathf.Max(0, mPlayer.mDiscardCardList.Count - mDiscardCardList.Count)]);
            }
        }

    }
}
