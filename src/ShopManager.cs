/*
 * Bridges Unity to a Java activity class in the app's own package for payment, text sharing and
 * screenshot sharing. Each call looks up the current Unity activity, reads its package name and
 * calls a static method on that package's wxapi.WXEntryActivity class. Pay records the last order
 * id and amount so the string result later passed to OnPaymentCallback can be forwarded to the
 * lobby shop together with them.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShopManager : LMMonoSingleton<ShopManager>
{
	private string mLastOrder;
	private int mLastMoney;

	private void Start()
	{
		// Gives the object a fixed name however it was created.
		this.gameObject.name = "ShopManager";
	}

	public void Init()
	{

	}

	public void Pay(int money, string strSubject, string strDesc, string strOrderID)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		string strPackageName = jo.Call<string>("getPackageName");  
		AndroidJavaClass jc_test = new AndroidJavaClass(strPackageName+".wxapi.WXEntryActivity");  

		// Ten values joined by '#' in a fixed order: five config values, the amount, the
		// description, the subject, one more config value and the order id; description comes
		// before subject, the reverse of the parameter order.
		String pidstr = GameConfig.CONFIG_ZYF_PAYMENT_PARTNERID + "#" + GameConfig.CONFIG_ZYF_PAYMENT_SECRETKEY + "#" +
			GameConfig.CONFIG_ZYF_PAYMENT_APPID + "#" + GameConfig.CONFIG_ZYF_PAYMENT_APPNAME + "#" +
			GameConfig.CONFIG_ZYF_PAYMENT_APPVERSION + "#" +
			money + "#" + strDesc + "#" + strSubject + "#" + GameConfig.CONFIG_ZYF_PAYMENT_QN + "#" + strOrderID;
		//调用微信支付
		jc_test.CallStatic("PayWeChat",  jo, pidstr);
		// Only the most recent order is kept, so a second Pay before the callback overwrites the
		// first.
		mLastOrder = strOrderID;
		mLastMoney = money;
	}

	public void ShareMessage(string strTitle, string strDesc, string strUrl, bool bScene)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		string strPackageName = jo.Call<string>("getPackageName");
		AndroidJavaClass jc_test = new AndroidJavaClass(strPackageName+".wxapi.WXEntryActivity");
		jc_test.CallStatic("ShareMessage", jo, strTitle, strDesc, strUrl, bScene);
	}

	public void ShareScreen()
	{
		StartCoroutine(ShareScreenContinue());
	}

	private IEnumerator ShareScreenContinue()
	{
		// ReadPixels needs the frame to have finished rendering, which waiting for end of frame
		// ensures.
		yield return new WaitForEndOfFrame();

		// Full-screen capture with no alpha channel and no mipmaps.
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		texture.Apply();

		// Waits one more frame before encoding.
		yield return 1;  

		var data = texture.EncodeToJPG();
		Destroy(texture);
		// Every share writes to the same file name, overwriting the previous screenshot.
		string strJpgPath = Application.persistentDataPath + "/tmpShare.jpg";
		System.IO.File.WriteAllBytes(strJpgPath, data);

		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		string strPackageName = activity.Call<string>("getPackageName");
		AndroidJavaClass wxEntryActivityClass = new AndroidJavaClass(strPackageName + ".wxapi.WXEntryActivity");
		wxEntryActivityClass.CallStatic("ShareScreenPic", activity, strJpgPath);
	}

	public void OnPaymentCallback(string ret)
	{
		UILobbyShop shop = FindObjectOfType<UILobbyShop>();
		if (shop != null)
		{
			// ret must be an integer string; if no shop object exists, the result is dropped.
			shop.OnPaymentCallback(int.Parse(ret), mLastOrder, mLastMoney);
		}
	}


}
