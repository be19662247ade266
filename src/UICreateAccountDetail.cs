using UnityEngine;
using UnityEngine.UI;
using ClientProto;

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

        CS_CMD_PHONE_AUTH cs = new CS_CMD_PHONE_AUTH();
        cs.cmd = (int)ClientProto.command.CMD_PHONE_AUTH;
        cs.body = new CS_CMD_PHONE_AUTH_body();
        cs.body.countryCode = GameConfig.COUNTRY_CODE;
        cs.body.authCode = mCodeInputField.text;
        cs.body.nickName = mNickNameInputField.text;
        cs.body.phoneNum = mNumber;

        PlayerPrefs.SetString("_ACCOUNT_PASSWORD_", mPasswordInputField.text);
        cs.body.passwd = mPasswordInputField.text;
        string send = JsonUtility.ToJson(cs);
        NetworkManager.Send(send, false);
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
