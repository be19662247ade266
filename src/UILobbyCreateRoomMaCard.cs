/*
 * Lets the player choose the horse card from three fixed options and broadcasts the choice. The
 * toggles only record an index in mSelectIndex. Pressing OK turns that index into a black card of
 * 5, 10 or A and raises EVENT_GLOBAL_SELECT_MA_CARD, which UILobby13ZConfig.HandleFireClickEvent
 * handles.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UILobbyCreateRoomMaCard : MonoBehaviour
{
#pragma warning disable 649
    [SerializeField]
    Button  mOkButton;
    [SerializeField]
    Toggle  mToggleButton_0;
    [SerializeField]
    Toggle  mToggleButton_1;
    [SerializeField]
    Toggle  mToggleButton_2;
#pragma warning restore 649
    /// <summary>
    /// 0, 1 and 2 map to 5, 10 and A; it starts at 0, so OK with no toggle touched gives the 5.
    /// </summary>
    int     mSelectIndex = 0;

    void Start ()
    {
	
	}

    void OnEnable()
    {
        mOkButton.onClick.AddListener(HandleOKEvent);
        mToggleButton_0.onValueChanged.AddListener(OnVal0ChangedRed);
        mToggleButton_1.onValueChanged.AddListener(OnVal1ChangedBlue);
        mToggleButton_2.onValueChanged.AddListener(OnVal2ChangedBlue);
    }

    void OnDisable()
    {
        mOkButton.onClick.RemoveListener(HandleOKEvent);
        mToggleButton_0.onValueChanged.RemoveListener(OnVal0ChangedRed);
        mToggleButton_1.onValueChanged.RemoveListener(OnVal1ChangedBlue);
        mToggleButton_2.onValueChanged.RemoveListener(OnVal2ChangedBlue);
    }

    void OnDestroy()
    {
        mOkButton = null;
        mToggleButton_0 = null;
        mToggleButton_1 = null;
        mToggleButton_2 = null;
    }


//--------------------------------event-----------------------------------------
    void HandleOKEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        PokerCard   pokerCard = new PokerCard();
        // The suit is BLACK whichever option is picked; only the rank changes.
        pokerCard.mPokerCard = enPokerCard.BLACK;
        switch(mSelectIndex)
        {
            case 0:
                pokerCard.mPokerCard_Num = enPokerCard_Num.CARD_5;
                break;
            case 1:
                pokerCard.mPokerCard_Num = enPokerCard_Num.CARD_10;
                break;
            case 2:
                pokerCard.mPokerCard_Num = enPokerCard_Num.CARD_A;
                break;
        }

        EventArgs_MaCard        args; 
        args = new EventArgs_MaCard();
        args.mPokerCard = pokerCard;
        // This panel does not hide itself; the subscriber receiving the event handles that.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_SELECT_MA_CARD, args);
    }

    /// <summary>
    /// Only the turning-on call sets the index, so the toggle being turned off does not undo the
    /// new choice.
    /// </summary>
    void OnVal0ChangedRed(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mSelectIndex = 0;
    }

    void OnVal1ChangedBlue(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mSelectIndex = 1;
    }

    void OnVal2ChangedBlue(bool check)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");
        if (check)
            mSelectIndex = 2;
    }

}
