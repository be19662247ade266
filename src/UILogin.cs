/*
 * Drives the login screen. Start restores stored credentials into two pairs of input fields and
 * sets up Android bridges for WeChat and Facebook. Button clicks route to account login,
 * registration, a create-account flow and a password-request panel. Third-party login is
 * asynchronous: a button asks the Java FacebookLogin object to log in, and the Java side later
 * enters OnFacebookAuthCallback or OnWxAuthCallback with a comma-separated string that ends in a
 * request sent through ActorManager. Each sub-panel gets callbacks from this class, and those
 * callbacks close the panel and show mLoginObj again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using ClientProto;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using DG.Tweening;


public class UILogin : MonoBehaviour
{
	#region Inspector

	[SerializeField]
	private Button mWeChatButton;

	[SerializeField]
	private Button mUserProtoButton;

	[SerializeField]
	private Button mCheckButton;

	[SerializeField]
	private Button mUnCheckButton;

	[SerializeField]
	private Button mLoginButton;

	[SerializeField]
	private Button mSelfLoginButton;

	[SerializeField]
	private Button mLoginAccountButton;

	[SerializeField]
	private InputField mLoginUsernameInputField;

	[SerializeField]
	private InputField mLoginPasswordInputField;

	[SerializeField]
	private Button mRegisterButton;

	[SerializeField]
	private Button mRegisterAccountButton;

	[SerializeField]
	private Button mRegisterBackButton;

	[SerializeField]
	private InputField mRegisterUsernameInputField;

	[SerializeField]
	private InputField mRegisterPasswordInputField;

	[SerializeField]
	private Image mTitle;

	[SerializeField]
	private Sprite[] mGameLogList;

	[SerializeField]
	private Canvas mLoginCanvas;

	[SerializeField]
	private Canvas mRegisterCanvas;

	[SerializeField]
	private Canvas mUserProtoCanvas;

	[SerializeField]
	private Button mUserProtoCloseButton;

    [SerializeField]
    private GameObject mLoginObj;

    [SerializeField]
    private Button mRequestPassword;

    [SerializeField]
    private UICreateAccount mUICreateAccount;

    [SerializeField]
    private UICreateAccountDetail mUICreateAccountDetail;

    [SerializeField]
    private UIRequestPassword mUIRequestPassword;

    [SerializeField]
	private InputField mAccountText;

	[SerializeField]
	private InputField mPasswordText;

	[SerializeField]
	private Button mSignButton;

	#endregion

	private AndroidJavaObject mWxAPI;
    private AndroidJavaObject mFacebookLogin;

    private void Start()
	{
		// When the configured app name equals this value, the first sprite of mGameLogList
		// replaces the title image.
		if (GameConfig.CONFIG_ZYF_PAYMENT_APPNAME == "黑皮麻将")
		{
			mTitle.sprite = mGameLogList[0];
		}

		// These keys default to empty, so on a first run all four fields start blank.
		string username = PlayerPrefs.GetString("_username", string.Empty);
		string password = PlayerPrefs.GetString("_password", string.Empty);

		if (mLoginUsernameInputField != null)
		{
			mLoginUsernameInputField.text = username;
		}
		if (mLoginPasswordInputField != null)
		{
			mLoginPasswordInputField.text = password;
		}
		if (mAccountText != null)
		{
			mAccountText.text = username;
		}
		if(mPasswordText != null)
		{
			mPasswordText.text = password;
		}

		// Both initializers need the current Android activity, and they run in Start, before any
		// button can trigger a login call on the objects they create.
		WeChatInitlize();
        FacelookInitlize();
    }

    /// <summary>
    /// The Java class name is built from the running app's package name, so FacebookLogin must sit
    /// in that package; its constructor receives the current activity.
    /// </summary>
    private void FacelookInitlize()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取android的一些方法
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        string strPackageName = jo.Call<string>("getPackageName");
        Debug.Log("strPackageName : " + strPackageName);

        //这句代码获取FacebookLogin的实例
        mFacebookLogin = new AndroidJavaObject(strPackageName + ".FacebookLogin", jo);
        //这句代码是调用FacebookLogin类中的Init方法
        mFacebookLogin.Call("Init");
    }

    /// <summary>
    /// Creates and registers the WeChat API object with the configured app id, then writes the same
    /// id into the static APPID field of the package's WXEntryActivity so the Java entry activity
    /// uses it too.
    /// </summary>
    private void WeChatInitlize()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取android的一些方法
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		string strPackageName = jo.Call<string>("getPackageName");
		Debug.Log("strPackageName : " + strPackageName);

		AndroidJavaClass wxapi = new AndroidJavaClass("com.tencent.mm.opensdk.openapi.WXAPIFactory");
		mWxAPI = wxapi.CallStatic<AndroidJavaObject>("createWXAPI", jo, GameConfig.CONFIG_APPID, false);
		mWxAPI.Call<bool>("registerApp", GameConfig.CONFIG_APPID);

		//初始化静态变量
		AndroidJavaClass wxEntryActivity = new AndroidJavaClass(strPackageName + ".wxapi.WXEntryActivity");
		wxEntryActivity.SetStatic<string>("APPID", GameConfig.CONFIG_APPID);
	}

	private void OnDestroy()
	{
		mWeChatButton = null;
		mUserProtoButton = null;

		mCheckButton = null;
		mUnCheckButton = null;
		
		mLoginButton = null;
		mSelfLoginButton = null;
		mLoginAccountButton = null;
		mLoginUsernameInputField = null;
		mLoginPasswordInputField = null;

		mRegisterButton = null;
		mRegisterAccountButton = null;
		mRegisterBackButton = null;
		mRegisterUsernameInputField = null;
		mRegisterPasswordInputField = null;

		mLoginCanvas = null;
		mRegisterCanvas = null;
		mUserProtoCanvas = null;
		mUserProtoCloseButton = null;

        mLoginObj = null;

        mRequestPassword = null;

        mUICreateAccount = null;
        mUICreateAccountDetail = null;
        mUIRequestPassword = null;

        mAccountText = null;
		mPasswordText = null;
		mSignButton = null;
	}

	/// <summary>
	/// Every listener added here has a matching removal in OnDisable, so disabling and re-enabling
	/// does not register a handler twice. These fields are used without null checks, so each one
	/// must be assigned in the Inspector.
	/// </summary>
	private void OnEnable()
	{
		mWeChatButton.onClick.AddListener(HandleWeChatEvent);
		mUserProtoButton.onClick.AddListener(HandleUserProtoEvent);

		mCheckButton.onClick.AddListener(HandleCheckEvent);
		mUnCheckButton.onClick.AddListener(HandleUnCheckEvent);
		
		mLoginButton.onClick.AddListener(HandleLoginEvent);
		mSelfLoginButton.onClick.AddListener(HandleSelfLoginEvent);
		mLoginAccountButton.onClick.AddListener(HandleLoginAccountEvent);
		
		mRegisterButton.onClick.AddListener(HandleRegisterEvent);
		mRegisterAccountButton.onClick.AddListener(HandleRegisterAccountEvent);
		mRegisterBackButton.onClick.AddListener(HandleRegisterBackEvent);

		mUserProtoCloseButton.onClick.AddListener(HandleUserProtoCloseEvent);

        mRequestPassword.onClick.AddListener(HandleRequestPasswordEvent);

        mSignButton.onClick.AddListener(HandleSignEvent);
	}

	private void OnDisable()
	{
		mWeChatButton.onClick.RemoveListener(HandleWeChatEvent);
		mUserProtoButton.onClick.RemoveListener(HandleUserProtoEvent);
		
		mCheckButton.onClick.RemoveListener(HandleCheckEvent);
		mUnCheckButton.onClick.RemoveListener(HandleUnCheckEvent);

		mLoginButton.onClick.RemoveListener(HandleLoginEvent);
		mSelfLoginButton.onClick.RemoveListener(HandleSelfLoginEvent);
		mLoginAccountButton.onClick.RemoveListener(HandleLoginAccountEvent);

		mRegisterButton.onClick.RemoveListener(HandleRegisterEvent);
		mRegisterAccountButton.onClick.RemoveListener(HandleRegisterAccountEvent);
		mRegisterBackButton.onClick.RemoveListener(HandleRegisterBackEvent);

		mUserProtoCloseButton.onClick.RemoveListener(HandleUserProtoCloseEvent);

        mRequestPassword.onClick.RemoveListener(HandleRequestPasswordEvent);

        mSignButton.onClick.RemoveListener(HandleSignEvent);
    }

	private void Update()
	{
	}

    private void FacebookLogout()
    {
        mFacebookLogin.Call("logout");
    }

    /// <summary>
    /// This button starts the Facebook login through the Java object, and the result comes back in
    /// OnFacebookAuthCallback.
    /// </summary>
    private void HandleWeChatEvent()
	{
        mFacebookLogin.Call("login");
    }

	/// <summary>
	/// Exchanges a WeChat authorization code for an access token. It builds the OAuth URL from the
	/// app id, secret and code, then yields until the WWW request completes. It parses the JSON
	/// reply into AccessTokenDetail and sends the openid and token to the server. Any exception
	/// from parsing or sending is logged and not rethrown.
	/// </summary>
	private IEnumerator GetAccessToken(string code)
	{
		string strUrl = "https://api.weixin.qq.com/sns/oauth2/access_token?appid=" + GameConfig.CONFIG_APPID +
						"&secret=" + GameConfig.CONFIG_APPSECRET +
						"&code=" + code +
						"&grant_type=authorization_code";
		Debug.Log("GetAccessToken**************appid:" + GameConfig.CONFIG_APPID);
		WWW req = new WWW(strUrl);
		yield return req;
		Debug.Log(req.text);
		try
		{
			AccessTokenDetail detail = JsonUtility.FromJson<AccessTokenDetail>(req.text);
			ActorManager.GetInstance().SendWeChatLoginReq(detail.openid, detail.access_token);
		}
		catch (Exception e)
		{
			Debug.LogError("error:" + e);
		}
	}

    // 从java返回
    public void OnFacebookAuthCallback(string param)
    {
        // Expects at least three comma-separated parts: part 0 is ignored, part 1 is the openid
        // and part 2 the token. For example, "x,123,abc" sends openid "123" and token "abc". With
        // fewer parts the indexing throws.
        string[] paramArray = param.Split(',');
        string openid = paramArray[1];
        string access_token = paramArray[2];
        ActorManager.GetInstance().SendFacebookLoginReq(openid, access_token);
    }

	// 从java返回
	public void OnWxAuthCallback(string param)
	{
		Debug.Log("Recv Call back*******************:" + param);
		// Everything after the first comma is the code, so "0,abc" gives "abc". With no comma,
		// IndexOf returns -1 and Substring(0) keeps the whole string.
		int index = param.IndexOf(',');
		string code = param.Substring(index + 1);
		
		StartCoroutine(GetAccessToken(code));
	}

	private void HandleUserProtoEvent()
	{
		if (mUserProtoCanvas != null)
		{
			mUserProtoCanvas.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The check and uncheck buttons swap visibility, so exactly one of them shows at a time.
	/// </summary>
	private void HandleCheckEvent()
	{
		if (mCheckButton != null)
		{
			mCheckButton.gameObject.SetActive(false);
		}
		if (mUnCheckButton != null)
		{
			mUnCheckButton.gameObject.SetActive(true);
		}
	}

	private void HandleUnCheckEvent()
	{
		if (mUnCheckButton != null)
		{
			mUnCheckButton.gameObject.SetActive(false);
		}
		if (mCheckButton != null)
		{
			mCheckButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Validates the username before the password. A missing field or empty text logs an error and
	/// returns, so no login request is sent.
	/// </summary>
	private void HandleLoginAccountEvent()
	{
		string username = null;
		string password = null;
		if (mLoginUsernameInputField != null)
		{
			username = mLoginUsernameInputField.text;
		}
		if (mLoginPasswordInputField != null)
		{
			password = mLoginPasswordInputField.text;
		}
		if (string.IsNullOrEmpty(username))
		{
			Debug.LogError("username is null");
			return;
		}
		if (string.IsNullOrEmpty(password))
		{
			Debug.LogError("password is null");
			return;
		}
		ActorManager.GetInstance().SendLoginReq(username, password);
	}

	private void HandleSelfLoginEvent()
	{
		if (mLoginCanvas != null)
		{
			mLoginCanvas.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Opens the create-account panel with two callbacks and hides the main login object. Exit
	/// returns to login, while Next opens the detail panel.
	/// </summary>
	private void HandleLoginEvent()
	{
        if(mUICreateAccount != null)
        {
            mUICreateAccount.SetDisplay(HandleCreateAccountExitEvent, HandleCreateAccountNextEvent);
        }

        if (mLoginObj != null)
        {
            mLoginObj.SetActive(false);
        }

    }

    private void HandleCreateAccountExitEvent()
    {
        if(mUICreateAccount != null)
        {
            mUICreateAccount.Close();
        }

        if (mLoginObj != null)
        {
            mLoginObj.SetActive(true);
        }
    }

    /// <summary>
    /// The string from the first panel goes to the detail panel unchanged. mLoginObj stays hidden
    /// until the detail panel's exit callback runs.
    /// </summary>
    private void HandleCreateAccountNextEvent(string strNum)
    {
        if (mUICreateAccount != null)
        {
            mUICreateAccount.Close();
        }

        if(mUICreateAccountDetail != null)
        {
            mUICreateAccountDetail.SetDisplay(strNum, HandleCreateAccountDetailExitEvent);
        }
    }

    private void HandleCreateAccountDetailExitEvent()
    {
        if (mUICreateAccountDetail != null)
        {
            mUICreateAccountDetail.Close();
        }

        if (mLoginObj != null)
        {
            mLoginObj.SetActive(true);
        }
    }

    private void HandleRegisterEvent()
	{
		if (mLoginCanvas != null)
		{
			mLoginCanvas.gameObject.SetActive(false);
		}
		if (mRegisterCanvas != null)
		{
			mRegisterCanvas.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Uses the same checks as account login but reads the register fields and sends a register
	/// request.
	/// </summary>
	private void HandleRegisterAccountEvent()
	{
		string username = null;
		string password = null;
		if (mRegisterUsernameInputField != null)
		{
			username = mRegisterUsernameInputField.text;
		}
		if (mRegisterPasswordInputField != null)
		{
			password = mRegisterPasswordInputField.text;
		}
		if (string.IsNullOrEmpty(username))
		{
			Debug.LogError("username is null");
			return;
		}
		if (string.IsNullOrEmpty(password))
		{
			Debug.LogError("password is null");
			return;
		}
		ActorManager.GetInstance().SendRegisterReq(username, password);
	}

	/// <summary>
	/// Uses the second credential pair, which Start also prefilled, and sends the same login
	/// request as HandleLoginAccountEvent.
	/// </summary>
	private void HandleSignEvent()
	{
		string username = null;
		string password = null;
		if (mAccountText != null)
		{
			username = mAccountText.text;
		}
		if (mPasswordText != null)
		{
			password = mPasswordText.text;
		}
		if (string.IsNullOrEmpty(username))
		{
			Debug.LogError("username is null");
			return;
		}
		if (string.IsNullOrEmpty(password))
		{
			Debug.LogError("password is null");
			return;
		}
		ActorManager.GetInstance().SendLoginReq(username, password);
	}

	private void HandleRegisterBackEvent()
	{
		if (mRegisterCanvas != null)
		{
			mRegisterCanvas.gameObject.SetActive(false);
		}
	}

	private void HandleUserProtoCloseEvent()
	{
		if (mUserProtoCanvas != null)
		{
			mUserProtoCanvas.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// The panel keeps HandleExitEvent and calls it from its return button. That call restores the
    /// login object and closes the panel.
    /// </summary>
    private void HandleRequestPasswordEvent()
    {
        if(mUIRequestPassword != null)
        {
            mUIRequestPassword.SetDisplay(HandleExitEvent); ;
        }

        if (mLoginObj != null)
        {
            mLoginObj.SetActive(false);
        }
    }

    private void HandleExitEvent()
    {
        if (mLoginObj != null)
        {
            mLoginObj.SetActive(true);
        }

        if(mUIRequestPassword != null)
        {
            mUIRequestPassword.Close();
        }
    }
}
