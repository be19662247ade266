/*
 * Fills one player's row on the final game-record panel from a PlayerGameRecord. It sets the
 * identity fields and the owner and bank-chair flags, writes the four counts and the total score,
 * and shows mBigWinSprite or mBigPao in the flag image.
 */
using UnityEngine;
using UnityEngine.UI;
using LpmjProto;

public class LpmjGameRecord : MonoBehaviour {

    public Image mHeadIcon;
    public Image mOwnerFlag;
    public Image mZhuangFlag;
    public Text mNickName;
    public Text mID;
    public Text mZimoText;
    public Text mJiepaoText;
    public Text mDianpaoText;
    public Text mDabaoText;
    public Image mFlagImage;
    public Text mScoreText;

    public Sprite mBigWinSprite;
    public Sprite mBigPao;

    public void UpdateDisplayer(LpmjPlayer player, PlayerGameRecord recordInfo)
    {
        try
        {
            // The owner flag, bank-chair flag and name come from the player's own chair, while the
            // ID and lobby icon come from the record's chair.
            ClientProto.RoomMember iRoomMember = player.GetRoomMemberByChair(player.mChairID);
            mHeadIcon.sprite = player.mHeadIcon.sprite;
            mOwnerFlag.gameObject.SetActive(iRoomMember.id == LobbyManager.GetInstance().GetRoomDetail().ownerid);
            mZhuangFlag.gameObject.SetActive(iRoomMember.chair == player.mLpmjTable.mBankChair);
            mNickName.text = player.mPlayerName.text;
            
            ClientProto.RoomMember roomMember = player.GetRoomMemberByChair(recordInfo.chair);
            mID.text = "ID:" + roomMember.id;
            if (LobbyManager.GetInstance().GetMemberIcon(roomMember.chair) != null)
            {
                mHeadIcon.sprite = LobbyManager.GetInstance().GetMemberIcon(roomMember.chair);
            }
        }
        catch(System.Exception e)
        {
            // A lookup failure is logged, and the counts below are still written.
            Debug.LogError("xxx:" + e);
        }

        mZimoText.text = "" + recordInfo.zimoCnt;
        mJiepaoText.text = "" + recordInfo.jiepaoCnt;
        mDianpaoText.text = "" + recordInfo.dianpaoCnt;
        mDabaoText.text = "" + recordInfo.dabaoCnt;
        mScoreText.text = "" + recordInfo.totalScore;

        // A big win takes precedence when both flags are set; with neither set, the flag image is
        // hidden.
        if(recordInfo.isBigWin)
        {
            mFlagImage.gameObject.SetActive(true);
            mFlagImage.sprite = mBigWinSprite;
        }
        else if(recordInfo.isBigPao)
        {
            mFlagImage.gameObject.SetActive(true);
            mFlagImage.sprite = mBigPao;
        }
        else
        {
            mFlagImage.gameObject.SetActive(false);
        }
    }
}
