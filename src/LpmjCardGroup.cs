/*
 * Shows one meld by switching on and filling four pooled card views. BindPlayer must run before
 * SetDisplay or SetResultDisplay, because Show reads the card list and the player's table for the
 * magic card. Both display calls go through Show, and only the non-result path applies the
 * concealed-gang rule.
 */
using UnityEngine;
using LpmjProto;

/// <summary>
/// One meld, its cards Card0..Card3 made from the prefab "Lpmj/CardGroupCard": 3 cards for chi and
/// peng, 4 for gang; a concealed gang shows backs, but the local seat sees its fourth card.
/// </summary>
public class LpmjCardGroup : MonoBehaviour
{
    private const int ACK_GANG = 4;

    private LpmjPlayer mPlayer;
    private LpmjCardGroupCard[] mCardList;

    public void BindPlayer(LpmjPlayer player)
    {
        mPlayer = player;
        // Binding again only replaces mPlayer; the cards made the first time keep the player they
        // were bound to.
        if (mCardList != null)
        {
            return;
        }
        GameObject prefab = Resources.Load<GameObject>("Lpmj/CardGroupCard");
        mCardList = new LpmjCardGroupCard[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject cardObj = GameObject.Instantiate(prefab, transform) as GameObject;
            cardObj.name = "Card" + i;
            mCardList[i] = cardObj.AddComponent<LpmjCardGroupCard>();
            mCardList[i].BindPlayer(player);
        }
    }

    public void SetDisplay(CardGroup group)
    {
        Show(group, false);
    }

    public void SetResultDisplay(CardGroup group)
    {
        Show(group, true);
    }

    private void Show(CardGroup group, bool bResult)
    {
        bool bChiShown = false;
        for (int i = 0; i < mCardList.Length; i++)
        {
            // Slot 3 is used only when groupType is 4, so a 4-card list of another type shows
            // slots 0 to 2.
            bool bUsed = i < group.cardList.Length && (i < 3 || group.groupType == ACK_GANG);
            mCardList[i].gameObject.SetActive(bUsed);
            if (!bUsed)
            {
                continue;
            }
            int card = group.cardList[i];
            // Only the first card equal to chiCard gets the chi mark, and a chiCard of 0 marks
            // none.
            bool bChi = !bChiShown && group.chiCard != 0 && card == group.chiCard;
            bChiShown |= bChi;
            bool bBao = card == mPlayer.mLpmjTable.mMagicCard;
            if (bResult)
            {
                mCardList[i].UpdateResultDisplay(card, bChi, bBao);
            }
            else if (group.isAnGang && (i < 3 || mPlayer.mViewID != 0))
            {
                mCardList[i].UpdateDisplay(0, false, false);
            }
            else
            {
                mCardList[i].UpdateDisplay(card, bChi, bBao);
            }
        }
    }
}
