/*
 * Password-reset panel that works by phone. Get asks the server for an auth code for the entered
 * number. OK sends the number, code and new password as a phone-auth request. Return calls the
 * exit callback given to SetDisplay. The two static senders build JSON requests with the
 * configured country code and send them through NetworkManager, so other screens can call them
 * without this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.SceneManagement;

public class UIRequestPassword : MonoBehaviour
{
    [SerializeField]
    private InputField mNuberInputField;

    [SerializeField]
    private InputField mCodeInputField;

    [SerializeField]
    private InputField mPasswordInputField;

    [SerializeField]
    private Button mReturnButton;

    [SerializeField]
    private Button mOkButton;

    [SerializeField]
    private Button mGetButton;

    private HandleExitEvent OnExitEvent = null;

    void Start()
    {

    }

    private void OnEnable()
    {
        mOkButton.onClick.AddListener(HandleOkEvent);
        mGetButton.onClick.AddListener(HandleGetEvent);
        mReturnButton.onClick.AddListener(HandleReturnEvent);
    }

    private void OnDisable()
    {
        mOkButton.onClick.RemoveListener(HandleOkEvent);
        mGetButton.onClick.RemoveListener(HandleGetEvent);
        mReturnButton.onClick.RemoveListener(HandleReturnEvent);
    }

    private void OnDestroy()
    {
        OnExitEvent = null;

        mNuberInputField = null;
        mCodeInputField = null;
        mPasswordInputField = null;

        mReturnButton = null;
        mOkButton = null;
        mGetButton = null;
    }
    
    /// <summary>
    /// Replaces any earlier callback. Activating the object triggers OnEnable, which registers the
    /// button listeners.
    /// </summary>
    public void SetDisplay(HandleExitEvent callback)
    {
        OnExitEvent = callback;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Close only hides the panel and does not run the exit callback; the owner calls Close from
    /// inside that callback.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks the number, then the code, then the password. The first empty field is logged and
    /// nothing is sent. This path passes an empty nickname.
    /// </summary>
    private void HandleOkEvent()
    {
        if (string.IsNullOrEmpty(mNuberInputField.text))
        {
            Debug.LogError("mNuberInputField.text is null");
            return;
        }

        if (string.IsNullOrEmpty(mCodeInputField.text))
        {
            Debug.LogError("mCodeInputField.text is null");
            return;
        }

        if (string.IsNullOrEmpty(mPasswordInputField.text))
        {
            Debug.LogError("mPasswordInputField.text is null");
            return;
        }

        SendPhoneAuth(mCodeInputField.text, string.Empty, mNuberInputField.text, mPasswordInputField.text);
    }

    /// <summary>
    /// The phone sign-up sends the same request, with a nickname.
    /// </summary>
    public static void SendPhoneAuth(string strCode, string strNickName, string strNumber, string strPassword)
    {
        CS_CMD_PHONE_AUTH cs = new CS_CMD_PHONE_AUTH();
        cs.cmd = (int)ClientProto.command.CMD_PHONE_AUTH;
        cs.body = new CS_CMD_PHONE_AUTH_body();
        cs.body.countryCode = GameConfig.COUNTRY_CODE;
        cs.body.authCode = strCode;
        cs.body.nickName = strNickName;
        cs.body.phoneNum = strNumber;

        // The password is stored under "_ACCOUNT_PASSWORD_" before the request goes out, whatever
        // the server later replies.
        PlayerPrefs.SetString("_ACCOUNT_PASSWORD_", strPassword);
        cs.body.passwd = strPassword;
        string send = JsonUtility.ToJson(cs);
        NetworkManager.Send(send, false);
    }

    private void HandleGetEvent()
    {
        SendAuthCodeReq(mNuberInputField.text);
    }

    public static void SendAuthCodeReq(string strNumber)
    {
        CS_CMD_PHONE_REQ_AUTHCODE cs = new CS_CMD_PHONE_REQ_AUTHCODE();
        cs.cmd = (int)ClientProto.command.CMD_PHONE_REQ_AUTHCODE;
        cs.body = new CS_CMD_PHONE_REQ_AUTHCODE_body();
        cs.body.countryCode = GameConfig.COUNTRY_CODE;
        cs.body.phoneNum = strNumber;
        string send = JsonUtility.ToJson(cs);
        NetworkManager.Send(send, false);
    }

    private void HandleReturnEvent()
    {
        // If SetDisplay was never called, Return does nothing.
        if(OnExitEvent != null)
        {
            OnExitEvent();
        }
    }

    /// <summary>
    /// UILogin passes its own method of this shape to SetDisplay.
    /// </summary>
    [HideInInspector]
    public delegate void HandleExitEvent();
}
