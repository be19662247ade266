/*
 * Represents one hand-card button. It caches its Value image and the ListenerFlag and baoFlag
 * overlays, raises itself 30 units when selected, and shows a sprite chosen from an encoded card
 * value. ProcessChild must run after the card has been placed, because it records the resting
 * position that MoveForward and ResetPos return to. BindPlayer supplies the table whose magic card
 * is compared.
 */
using UnityEngine;
using UnityEngine.UI;

public class LpmjHandCard : MonoBehaviour
{
    public Image mValue;
    public Image mListenerFlag;
    public Image mBaoFlag;

    public int mCardValue;
    /// <summary>
    /// True while the card is raised. LpmjHandCardRoot reads it to tell a first click from a
    /// confirming one.
    /// </summary>
    public bool mIsClicked = false;

    private LpmjPlayer mPlayer;
    private Vector3 mOrginPos;
    // Use this for initialization
    void Start () {

    }

    public void MoveForward()
    {
        mIsClicked = true;
        GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(mOrginPos.x, mOrginPos.y + 30, mOrginPos.z);
    }

    public void ResetPos()
    {
        mIsClicked = false;
        GetComponent<Image>().rectTransform.anchoredPosition = mOrginPos;
    }

    public void ProcessChild()
    {
        mOrginPos = GetComponent<Image>().rectTransform.anchoredPosition;

        GameObject valueObj = null;
        if (transform.FindChild("Value") != null)
        {
            valueObj = transform.FindChild("Value").gameObject;
            mValue = valueObj.GetComponent<Image>();
        }

        // Without a Value child the flag images stay unset, and SetDisplay only stores the card
        // value.
        if (valueObj == null)
            return;

        if (valueObj.transform.FindChild("ListenerFlag") != null)
        {
            GameObject tingObj = valueObj.transform.FindChild("ListenerFlag").gameObject;
            mListenerFlag = tingObj.GetComponent<Image>();
        }

        if (valueObj.transform.FindChild("baoFlag") != null)
        {
            GameObject tingObj = valueObj.transform.FindChild("baoFlag").gameObject;
            mBaoFlag = tingObj.GetComponent<Image>();
        }
            
    }

    public void BindPlayer(LpmjPlayer player)
    {
        mPlayer = player;
    }

    public void ClearTingFlag()
    {
        mListenerFlag.gameObject.SetActive(false);
    }

    public void SetTingFlag()
    {
        mListenerFlag.gameObject.SetActive(true);
    }

    public void SetDisplay(int card)
    {
        mCardValue = card;
        if (mValue == null)
            return;

        // The high nibble is the color and the low nibble the number: 0x23 gives color 2, num 3
        // and loads Lpmj/font_big/font_2_3.
        int color = (card & 0xF0) >> 4;
        int num = card & 0x0F;
        Sprite temp = Resources.Load<Sprite>("Lpmj/font_big/font_" + color + "_" + num);
        mValue.sprite = temp;
        // An exception here, such as an unbound player or a missing flag image, is logged, and the
        // card's active state is left unchanged.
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
            mListenerFlag.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
        }
        catch (System.Exception ex)
            {
                Debug.LogError(ex);
            }
    }
}
