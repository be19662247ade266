/*
 * First step of phone sign-up. The panel takes a phone number, asks for an auth code when Get is
 * clicked, and hands the number to the caller's callback when Next is clicked. The callbacks come
 * from SetDisplay; until it runs both are null, and Return and Next clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICreateAccount : MonoBehaviour
{
    [SerializeField]
    private InputField mNuberInputField;

    [SerializeField]
    private Button mReturnButton;

    [SerializeField]
    private Button mNextButton;

    [SerializeField]
    private Button mGetButton;

    private HandleExitEvent OnExitEvent = null;

    private HandleNextEvent OnNextEvent = null;

    private void OnEnable()
    {
        mNextButton.onClick.AddListener(HandleNextButtonEvent);
        mGetButton.onClick.AddListener(HandleGetEvent);
        mReturnButton.onClick.AddListener(HandleReturnEvent);
    }

    private void OnDisable()
    {
        mNextButton.onClick.RemoveListener(HandleNextButtonEvent);
        mGetButton.onClick.RemoveListener(HandleGetEvent);
        mReturnButton.onClick.RemoveListener(HandleReturnEvent);
    }

    private void OnDestroy()
    {
        // Clearing the callbacks drops this panel's references to its caller once it is destroyed.
        OnExitEvent = null;
        OnNextEvent = null;

        mNuberInputField = null;

        mReturnButton = null;
        mNextButton = null;
        mGetButton = null;
    }

    public void SetDisplay(HandleExitEvent exitCallback, HandleNextEvent nextCallback)
    {
        OnExitEvent = exitCallback;
        OnNextEvent = nextCallback;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void HandleGetEvent()
    {
        // An empty number only logs an error; no request is sent and the player is shown nothing.
        if (string.IsNullOrEmpty(mNuberInputField.text))
        {
            Debug.LogError("mNuberInputField.text is null");
            return;
        }

        // The auth-code request goes through UIRequestPassword's static sender with only the
        // number as typed.
        UIRequestPassword.SendAuthCodeReq(mNuberInputField.text);
    }

    private void HandleNextButtonEvent()
    {
        if (string.IsNullOrEmpty(mNuberInputField.text))
        {
            Debug.LogError("mNuberInputField.text is null");
            return;
        }

        if (OnNextEvent != null)
        {
            // The number is passed on untrimmed and with no check beyond being non-empty.
            OnNextEvent(mNuberInputField.text);
        }
    }

    private void HandleReturnEvent()
    {
        if (OnExitEvent != null)
        {
            OnExitEvent();
        }
    }

    public delegate void HandleExitEvent();

    public delegate void HandleNextEvent(string strNum);
}
