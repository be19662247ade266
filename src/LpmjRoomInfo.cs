/*
 * Shows the room's rule summary: SetDisplay reads the private rule JSON for the limit text, the
 * bound table's state for the magic-card panel and the lobby room detail for the player count, so
 * BindTable has to run first.
 */
using UnityEngine;
using UnityEngine.UI;
using LpmjProto;

public class LpmjRoomInfo : BaseTableRoomInfo {
    public Text mIsLimit;
    public Image mBaopaiRoot;
    public Image mBaoValue;
    public Text mPlayerCount;

    private LpmjTable mTable;

    void OnEnable() {
    }

    void OnDisable() {

    }

    public void BindTable(LpmjTable table) {
        mTable = table;
    }

    public override void SetDisplay(string strPrivateInfo) {
        LpmjPrivateRule privateRule = JsonUtility.FromJson<LpmjPrivateRule>(strPrivateInfo);
        if (privateRule.isLimit) {
            mIsLimit.text = "封顶";
        } else {
            mIsLimit.text = "不封顶";
        }

        // The panel appears only after the game has started and the table holds a magic card above
        // zero.
        if (mTable.mIsGameStarted && mTable.mMagicCard > 0) {
            UpdateBaoDisplay();
        } else {
            mBaopaiRoot.gameObject.SetActive(false);
        }

        int playerCount = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail().playercount;
        // The player count is read from the lobby's room detail, not from the rule JSON.
        mPlayerCount.text = string.Empty + playerCount + "人局";
    }

    public void UpdateBaoDisplay() {
        mBaopaiRoot.gameObject.SetActive(true);
        // MASK_COLOR holds the suit in the upper bits, which are shifted down by 4.
        // MASK_VALUE holds the rank. Together they pick the sprite font_<suit>_<rank>.
        int cardAbs = (mTable.mOriginBaoCard & LpmjTable.MASK_COLOR) >> 4;
        int cardData = mTable.mOriginBaoCard & LpmjTable.MASK_VALUE;
        mBaoValue.sprite = Resources.Load<Sprite>("Lpmj/font_small/font_" + cardAbs + "_" + cardData);
    }
}
