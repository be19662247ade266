/*
 * Fills one player's row on the round-result panel. The name, ID, icon and owner flag come from
 * the room member at the result entry's chair. A badge is chosen from huType, and a label string
 * is built from the hu-kind bit mask. The three scores are written, and then the group and hand
 * roots are bound to the player and given the result entry to draw the melded groups and hand.
 */
using UnityEngine;
using UnityEngine.UI;
using LpmjProto;
using ClientProto;

public class LpmjGameConcludeInfo : MonoBehaviour {
    public LpmjHandCardRoot mHandCardRoot;
    public LpmjCardGroupRoot mGroupCardRoot;
    public Image mHuKind;
    public Text mHuType;
    public Text mHuScore;
    public Text mDabaoScore;
    public Text mTotalScore;
    public Image mHeadIcon;
    public Text mNickName;
    public Text mID;
    public Sprite mZimoSprite;
    public Sprite mDianpaoSprite;
    public Sprite mQiangGangSprite;
    public Sprite mJiePaoSprite;
    public Image mOwnerFlag;
    public Image mZhuangFlag;

    [HideInInspector]
    private LpmjPlayer mPlayer;

    [HideInInspector]
    private PlayerConcludeInfo mPlayerConcludeInfo;

    [HideInInspector]
    private SC_SUBS_GAME_CONCLUDE mGameConcludeInfo;

    public void UpdateDisplay(LpmjPlayer player, PlayerConcludeInfo playerConcludeInfo, SC_SUBS_GAME_CONCLUDE concludeMsg)
    {
        mPlayer = player;
        mPlayerConcludeInfo = playerConcludeInfo;
        mGameConcludeInfo = concludeMsg;

        RoomMember iRoomMember = mPlayer.GetRoomMemberByChair(playerConcludeInfo.chair);

        mOwnerFlag.gameObject.SetActive(iRoomMember.id == LobbyManager.GetInstance().GetRoomDetail().ownerid);
        // This flag compares the bound player's own chair, not the result entry's chair, with the
        // table's bank chair.
        mZhuangFlag.gameObject.SetActive(mPlayer.mChairID == mPlayer.mLpmjTable.mBankChair);
        mNickName.text = iRoomMember.name;
        mHeadIcon.sprite = mPlayer.mHeadIcon.sprite;
        mID.text = "ID:" + iRoomMember.id;
        // The player's head icon is the fallback; a lobby icon for the member's chair replaces it.
        if (LobbyManager.GetInstance().GetMemberIcon(iRoomMember.chair) != null)
        {
            mHeadIcon.sprite = LobbyManager.GetInstance().GetMemberIcon(iRoomMember.chair);
        }

        // huType 0 shows mDianpaoSprite only for the chair the result message names as huProvide.
        // Types 1, 2 and 3 pick the other sprites, and any other value leaves the badge as it was.
        if (playerConcludeInfo.huType == 0)
        {
            if (iRoomMember.chair == mGameConcludeInfo.huProvide)
            {
                mHuKind.gameObject.SetActive(true);
                mHuKind.sprite = mDianpaoSprite;
            }
            else
            {
                mHuKind.gameObject.SetActive(false);
            }
        }
        else if (playerConcludeInfo.huType == 1)
        {
            mHuKind.gameObject.SetActive(true);
            mHuKind.sprite = mZimoSprite;
        }
        else if (playerConcludeInfo.huType == 3)
        {
            mHuKind.gameObject.SetActive(true);
            mHuKind.sprite = mQiangGangSprite;
        }
        else if (playerConcludeInfo.huType == 2)
        {
            mHuKind.gameObject.SetActive(true);
            mHuKind.sprite = mJiePaoSprite;
        }

        mHuType.text = makeHuType(playerConcludeInfo.huKindMask);
        mHuScore.text = "" + mPlayerConcludeInfo.huScore;
        mDabaoScore.text = "" + mPlayerConcludeInfo.baoScore;
        mTotalScore.text = "" + mPlayerConcludeInfo.resultScore;


        // Binding builds the group slots on first use and must come before UpdateResultDisplay,
        // which indexes them.
        mGroupCardRoot.BindPlayer(player);
        mHandCardRoot.BindLpmjPlayer(player);
        mGroupCardRoot.UpdateResultDisplay(playerConcludeInfo, concludeMsg);
        mHandCardRoot.UpdateResultDisplay(playerConcludeInfo, concludeMsg);

    }

    /// <summary>
    /// Each entry labels one mask bit, bit 0 first; the empty entry at index 9 means bit 9 adds no
    /// label.
    /// </summary>
    static string[] mSzHuType = { "平胡", "七对", "碰碰胡", "十三烂", "七字全", "混一色", "清一色", "字一色", "杠开", "", "无宝", "天胡", "地胡" };
    private string makeHuType(int iHuType)
    {
        if (iHuType == 0)
            return string.Empty;


        // Bit 0's label is dropped when bit 5, 6 or 7 is also set.
        if ((iHuType & 1) != 0)
        {
            if ((iHuType & 64) != 0)
            {
                iHuType &= ~1;
            }
            if ((iHuType & 32) != 0)
            {
                iHuType &= ~1;
            }

            if ((iHuType & 128) != 0)
            {
                iHuType &= ~1;
            }
        }


        string iRetStr = string.Empty;
        int offset = 0;
        // Walks the mask from bit 0 upward and joins labels with "+". Mask 3 gives labels 0 and 1
        // joined, and mask 65 gives only label 6 because bit 0 was cleared.
        while (iHuType > 0)
        {
            if ((iHuType & 0x1) == 1)
            {
                if (mSzHuType[offset].Length > 0)
                {
                    if (iRetStr.Length > 0)
                    {
                        iRetStr += "+" + mSzHuType[offset];
                    }
                    else
                    {
                        iRetStr = mSzHuType[offset];
                    }
                }
            }
            iHuType >>= 1;
            offset++;
        }

        return iRetStr;
    }
}
