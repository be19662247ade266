/*
 * Shows a room's horse-card setting from a JSON private rule. When the rule has a horse, the
 * card's sprite and the label are shown; otherwise both are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Poker13zProto;

public class Poker13CardRoomInfo : BaseTableRoomInfo
{
    [SerializeField]
    private Image mMaPaiImage;

    [SerializeField]
    private Text mMaPaiText;

    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void OnDestroy()
    {
        mMaPaiImage = null;
        mMaPaiText = null;
    }

    public override void SetDisplay(string strPrivateInfo)
    {
        // A null parse result leaves both widgets as they were. The text widget is null-checked at
        // each use, but the image is used directly.
        PrivateRule serverRule = JsonUtility.FromJson<PrivateRule>(strPrivateInfo);
        if (serverRule != null)
        {
            if (serverRule.bHasHorse)
            {
                if (mMaPaiText != null)
                {
                    mMaPaiText.gameObject.SetActive(true);
                }

                // The card id is split into a suit and a number, and these two values pick the
                // sprite.
                int cardID = serverRule.horseCardId;
                enPokerCard enCard = PokerCardConfig.GetPokerSuit(cardID);
                enPokerCard_Num enCardNum = PokerCardConfig.GetPokerNum(cardID);
                mMaPaiImage.sprite = PokerCardConfig.GetSprite(enCard, enCardNum);
                mMaPaiImage.gameObject.SetActive(true);
            }
            else
            {
                mMaPaiImage.gameObject.SetActive(false);
                if (mMaPaiText != null)
                {
                    mMaPaiText.gameObject.SetActive(false);
                }
            }
        }
    }
}
