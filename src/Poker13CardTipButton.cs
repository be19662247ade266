/*
 * Switches a card-type hint button between an active look and a greyed, non-interactive look. The
 * two methods set the same five elements to opposite states.
 */
using UnityEngine;
using UnityEngine.UI;
using Poker13zProto;

public class Poker13CardTipButton : MonoBehaviour
{
    [SerializeField]
    private Image mButtonIcon;

    [SerializeField]
    private Image mButtonGreyIcon;

    [SerializeField]
    private Image mButtonGreyBkg;

    private Image mButtonBkg;

    private Button mButton;

    /// <summary>
    /// The card type this button stands for, set per instance; the default is CT_1DOUBLE.
    /// </summary>
    public enCardType mCardType = enCardType.CT_1DOUBLE;
    
	void Start () {
	
	}

    public void SetEnable()
    {
        // Button and background are fetched from this object on first use, so either method works
        // even when called before Start.
        if (mButton == null)
        {
            mButton = GetComponent<Button>();
        }

        if (mButtonBkg == null)
        {
            mButtonBkg = GetComponent<Image>();
        }

        mButton.interactable = true;
        mButtonBkg.enabled = true;
        mButtonIcon.gameObject.SetActive(true);
        mButtonGreyIcon.gameObject.SetActive(false);
        mButtonGreyBkg.gameObject.SetActive(false);
    }

    public void SetDisable()
    {
        if (mButton == null)
        {
            mButton = GetComponent<Button>();
        }

        if (mButtonBkg == null)
        {
            mButtonBkg = GetComponent<Image>();
        }

        mButton.interactable = false;
        mButtonBkg.enabled = false;
        mButtonIcon.gameObject.SetActive(false);
        mButtonGreyIcon.gameObject.SetActive(true);
        mButtonGreyBkg.gameObject.SetActive(true);
    }


}
