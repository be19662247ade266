/*
 * Builds and manages one player's row of 14 hand-card slots, cloned from the HandCard0 child and
 * laid out by the player's view ID. Slots are filled front to back: 3 hidden slots per meld come
 * first, then the hand cards. This layout applies both in live play (UpdateDisplay) and in the
 * conclusion view (UpdateResultDisplay). For view 0 outside result mode, a first click raises a
 * card and a second click on it sends a discard message. BindLpmjPlayer must come before
 * UpdateDisplay and any clicks, which read the bound player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LpmjHandCardRoot : MonoBehaviour
{
    public List<LpmjHandCard> mHandCardList = new List<LpmjHandCard>();
    public Vector2 mSize;
    /// <summary>
    /// Once true, clicks are ignored. If it is already set at creation time, it also switches the
    /// layout to the left-to-right row.
    /// </summary>
    public bool mShowResult = false;

    private LpmjPlayer mPlayer;
    private GameObject mPrefab;        // 牌对象
    private Vector2 mBeginPos;

    // Use this for initialization
    void Start () {

    }

    public void BindLpmjPlayer(LpmjPlayer player)
    {
        mPlayer = player;

        /* 创建14张牌 */
        if (mHandCardList.Count == 0)
        {
            // Slots are created only while the list is empty; later calls only replace mPlayer.
            // The template is hidden, and every slot is a clone of it.
            mPrefab = transform.FindChild("HandCard0").gameObject;
            mBeginPos = mPrefab.GetComponent<Image>().rectTransform.anchoredPosition;
            mPrefab.gameObject.SetActive(false);

            for (int i = 0; i < 14; ++i)
            {
                string goName = "HandCard" + (i);
                GameObject newCardObj = GameObject.Instantiate(mPrefab, this.transform) as GameObject;
                newCardObj.name = goName;
                LpmjHandCard card = newCardObj.AddComponent<LpmjHandCard>();
                if (mPlayer.mViewID == 0 || mShowResult)
                {
                    // View 0 and result mode lay cards left to right in mSize.x steps. In live
                    // view 0 the 14th card (i = 13) sits 16 units further right.
                    card.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(mBeginPos.x + mSize.x * i, mBeginPos.y);
                    if (i == 13 && mPlayer.mViewID == 0 && !mShowResult)
                    {
                        card.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(mBeginPos.x + mSize.x * i + 16, mBeginPos.y);
                    }
                    mHandCardList.Add(card);
                }
                else if (mPlayer.mViewID == 1)
                {
                    // Each view-1 clone is inserted at the front, so list index j ends up holding
                    // clone 13 − j, named HandCard j and placed at mBeginPos.y + j·mSize.y.
                    newCardObj.name = "HandCard" + (13 - i);
                    card.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(mBeginPos.x, mBeginPos.y + (13 - i) * mSize.y);
                    mHandCardList.Insert(0,card);
                }
                else if (mPlayer.mViewID == 2)
                {
                    // View 2 runs leftward and view 3 downward. Any other view ID keeps the clone
                    // out of the list.
                    card.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(mBeginPos.x - mSize.x * i, mBeginPos.y);
                    mHandCardList.Add(card);
                }
                else if (mPlayer.mViewID == 3)
                {
                    card.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(mBeginPos.x, mBeginPos.y - i * mSize.y);
                    mHandCardList.Add(card);
                }

                // Must follow the positioning above, since ProcessChild stores the current
                // position as the resting place.
                card.ProcessChild();
                newCardObj.SetActive(false);
            }
            for (int i = 0; i < mHandCardList.Count; i++)
            {
                LpmjHandCard card = mHandCardList[i];
                card.BindPlayer(player);
                if (player.mViewID == 0 && !mShowResult)
                {
                    Button btn = card.GetComponent<Button>();
                    // This copy gives each lambda its own slot index instead of the shared loop
                    // variable.
                    int index = i;
                    btn.onClick.AddListener(() => OnPopCardClick(index));
                }
            }
        }
    }

    public void ResetPos()
    {
        for (int i = 0; i <mHandCardList.Count; i++)
        {
            LpmjHandCard card = mHandCardList[i];
            card.ResetPos();
        }
    }

    private void OnPopCardClick(int iIndex)
    {
        if (mShowResult)
        {
            return;
        }
        Debug.Log("Click:" + iIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("LPMJ_BUTTON");
        // A first click raises this card and lowers any other raised card, so at most one stays
        // raised.
        if (!mHandCardList[iIndex].mIsClicked)
        {
            mHandCardList[iIndex].MoveForward();
            for (int i = 0; i <mHandCardList.Count; i++)
            {
                if (mHandCardList[i].mIsClicked && i != iIndex)
                {
                    mHandCardList[i].ResetPos();
                }
            }
        }
        else
        {
            // A discard is sent only when the count minus 2 is a multiple of 3. With 14 cards this
            // gives 12 and the discard is sent; with 13 it gives 11 and the card is just lowered.
            if ((mPlayer.mCardCount - 2) % 3 != 0)
            {
                mHandCardList[iIndex].ResetPos();
                return;
            }
            // The pop-card body is serialized to JSON as privatedata inside a game message, and
            // that message is serialized again before sending.
            ClientProto.CS_CMD_GAME_MESSAGE cs_data = new ClientProto.CS_CMD_GAME_MESSAGE();
            cs_data.cmd = (int)ClientProto.command.CMD_GAME_MESSAGE;
            cs_data.subcmd = (int)LpmjProto.command.eCardOut;
            LpmjProto.CS_SUBS_GAME_POPCARD subs_data = new LpmjProto.CS_SUBS_GAME_POPCARD();
            subs_data.outCard = mHandCardList[iIndex].mCardValue;
            cs_data.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
            cs_data.body.privatedata = JsonUtility.ToJson(subs_data);
            // 发送出牌消息
            NetworkManager.Send(JsonUtility.ToJson(cs_data), false);
            mHandCardList[iIndex].ResetPos();
        }
    }

    // 清除听牌标记
    public void ClearTingFlag()
    {
        for (int i = 0; i < mHandCardList.Count; i++)
        {
            LpmjHandCard card = mHandCardList[i];
            card.ClearTingFlag();
        }
    }

    // 显示听牌
    public void SetTingFlag(int cardID)
    {
        for (int i = 0; i <mHandCardList.Count; i++)
        {
            // Hidden slots are skipped, so leftover values in unused slots never get a flag.
            if (mHandCardList[i].gameObject.activeInHierarchy && mHandCardList[i].mCardValue == cardID)
            {
                mHandCardList[i].SetTingFlag();
            }
        }
    }

    #region panel update
    // 显示结算信息
    public void UpdateResultDisplay(LpmjProto.PlayerConcludeInfo playerConcludeInfo, LpmjProto.SC_SUBS_GAME_CONCLUDE gameConcludeInfo)
    {
        mShowResult = true;
        // Each meld takes 3 front slots. With 2 melds and 8 hand cards, slots 0–5 are hidden and
        // slots 6–13 show handCardList[0..7].
        int cardGroupCount = 3 * playerConcludeInfo.cardGroupList.Length;
        for (int i = 0; i <mHandCardList.Count; i++)
        {
            if (i < cardGroupCount ||i >=  (playerConcludeInfo.handCardList.Length + cardGroupCount))
            {
                mHandCardList[i].gameObject.SetActive(false);
            }
            else
            {
                mHandCardList[i].GetComponent<Button>().enabled = false;
                mHandCardList[i].gameObject.SetActive(true);
                mHandCardList[i].SetDisplay(playerConcludeInfo.handCardList[i - cardGroupCount]);
            }
        }
    }

    // 更新显示信息
    public void UpdateDisplay()
    {
        int cardGroupCount = 0;
        if(mPlayer.mCardGroupList!=null){
             cardGroupCount = 3 * mPlayer.mCardGroupList.Count;
        }
        
        // Without card values, only mCardCount decides which slots after the meld slots are shown,
        // and their sprites are left as they were.
        if (mPlayer.mCardList == null || mPlayer.mCardList.Count == 0)
        {
            for (int i = 0; i <mHandCardList.Count; i++)
            {
                if (i < cardGroupCount ||i >=   mPlayer.mCardCount + cardGroupCount)
                {
                    mHandCardList[i].gameObject.SetActive(false);
                }
                else
                {
                    mHandCardList[i].gameObject.SetActive(true);
                }
            }
            return;
        }

        for (int i = 0; i <mHandCardList.Count; i++)
        {
            if (i < cardGroupCount ||i >=  (mPlayer.mCardList.Count + cardGroupCount))
            {
                mHandCardList[i].gameObject.SetActive(false);
            }
            else
            {
                // SetDisplay both draws the card and activates the slot.
                mHandCardList[i].SetDisplay(mPlayer.mCardList[i - cardGroupCount]);
            }
        }
    }
    #endregion

}
