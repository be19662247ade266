/*
 * Second step of phone sign-up. It uses the number from the first step and collects the auth code,
 * nickname and password, then sends them as one phone-auth request. SetDisplay must run first,
 * because it stores the number and the return callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICreateAccountDetail : MonoBehaviour
{
    [SerializeField]
    private InputField mCodeInputField;

    [SerializeField]
    private InputField mNickNameInputField;

    [SerializeField]
    private InputField mPasswordInputField;

    [SerializeField]
    private Button mReturnButton;

    [SerializeField]
    private Button mOkButton;

    /// <summary>
    /// Set only by SetDisplay, and kept until the next SetDisplay call.
    /// </summary>
    private string mNumber = null;

    private HandleExitEvent OnExitEvent = null;

    private void OnEnable()
    {
        mOkButton.onClick.AddListener(HandleOkEvent);
        mReturnButton.onClick.AddListener(HandleReturnEvent);
    }

    private void OnDisable()
    {
        mOkButton.onClick.RemoveListener(HandleOkEvent);
        mReturnButton.onClick.RemoveListener(HandleReturnEvent);
    }

    private void OnDestroy()
    {
        OnExitEvent = null;

        mCodeInputField = null;
        mNickNameInputField = null;
        mPasswordInputField = null;

        mReturnButton = null;
        mOkButton = null;
    }

    public void SetDisplay(string strNum, HandleExitEvent callback)
    {
        mNumber = strNum;
        OnExitEvent = callback;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void HandleOkEvent()
    {
        // The fields are checked in order: code, nickname, password. The first empty one logs an
        // error and stops, and the player is shown nothing.
        if (string.IsNullOrEmpty(mCodeInputField.text))
        {
            Debug.LogError("mCodeInputField.text is null");
            return;
        }

        if (string.IsNullOrEmpty(mNickNameInputField.text))
        {
            Debug.LogError("mNickNameInputField.text is null");
            return;
        }

        if (string.IsNullOrEmpty(mPasswordInputField.text))
        {
            Debug.LogError("mPasswordInputField.text is null");
            return;
        }

        // Arguments go in the order code, nickname, number, password; no reply is handled here.
        UIRequestPassword.SendPhoneAuth(mCodeInputField.text, mNickNameInputField.text, mNumber, mPasswordInputField.text);
    }

    private void HandleReturnEvent()
    {
        if (OnExitEvent != null)
        {
            OnExitEvent();
        }
    }

    public delegate void HandleExitEvent();
}
