/*
 * Keeps four card-group slots, found as the children "CardGroup0" to "CardGroup3". It shows as
 * many of them as the player, or the result entry, has groups and fills each shown slot in order.
 * BindPlayer builds the slots on its first call and must run before either update.
 */
using UnityEngine;
using System.Collections.Generic;
using LpmjProto;

public class LpmjCardGroupRoot : MonoBehaviour
{

    private LpmjPlayer mPlayer;
    public List<LpmjCardGroup> mCardGroupList = new List<LpmjCardGroup>();

    void Start()
    {
    }

    public void BindPlayer(LpmjPlayer player)
    {
        mPlayer = player;
        // Slots are built only once; later calls replace mPlayer but leave each group bound to the
        // player it first received.
        if(mCardGroupList.Count == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                string iCardGroupName = "CardGroup" + i;
                GameObject iCardGroupObj = transform.FindChild(iCardGroupName).gameObject;
                LpmjCardGroup iCardGroup = iCardGroupObj.AddComponent<LpmjCardGroup>();
                iCardGroup.BindPlayer(player);
                mCardGroupList.Add(iCardGroup);
                iCardGroupObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the last count slots and shows the rest: with four slots and count 1, slots 0–2 are
    /// shown and slot 3 is hidden.
    /// </summary>
    private void HideCardGroup(int count)
    {
        for (int i = 0; i < mCardGroupList.Count; i++)
        {
            if (i >= mCardGroupList.Count - count)
            {
                mCardGroupList[i].gameObject.SetActive(false);
            }
            else
            {
                mCardGroupList[i].gameObject.SetActive(true);
            }
        }
    }

    public void UpdateResultDisplay(PlayerConcludeInfo playerConcludeInfo, SC_SUBS_GAME_CONCLUDE gameConcludeInfo)
    {
        // Passing 4 minus the group count leaves one shown slot per group.
        HideCardGroup(4 - playerConcludeInfo.cardGroupList.Length);
        for (int i = 0; i < playerConcludeInfo.cardGroupList.Length; i++)
        {
                mCardGroupList[i].gameObject.SetActive(true);
                mCardGroupList[i].SetResultDisplay(playerConcludeInfo.cardGroupList[i]);
        }
    }

    public void UpdateDisplay()
    {
        if(mPlayer.mCardGroupList == null || mPlayer.mCardGroupList.Count == 0)
        {
            HideCardGroup(4);
            return;
        }

        HideCardGroup(4 - mPlayer.mCardGroupList.Count);
        for (var i = 0; i < mPlayer.mCardGroupList.Count; i++ )
        {
            mCardGroupList[i].SetDisplay(mPlayer.mCardGroupList[i]);
        }
    }
}
