/*
 * Share panel with two share buttons and a close button. Both share handlers send the same title,
 * text and link through ShopManager.ShareMessage and differ only in the final boolean argument.
 * The title and text pair is chosen by comparing the configured payment app name against a fixed
 * string.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbyShare : MonoBehaviour {

	[SerializeField]
	private Button mCloseButton = null;
	
	[SerializeField]
	private Button mShare0Button = null;
	
	[SerializeField]
	private Button mShare1Button = null;
	// Use this for initialization
	void Start () {

	}

	void OnEnable(){
		mCloseButton.onClick.AddListener (HandleCloseEvent);
		mShare0Button.onClick.AddListener (HandleShare0Event);
		mShare1Button.onClick.AddListener (HandleShare1Event);
	}

	void OnDisable(){
		mCloseButton.onClick.RemoveListener (HandleCloseEvent);
		mShare0Button.onClick.RemoveListener (HandleShare0Event);
		mShare1Button.onClick.RemoveListener (HandleShare1Event);
	}
	void OnDestroy(){
		mCloseButton = null;
		mShare0Button = null;
		mShare1Button = null;
	}
	public void SetDisplay(){
		this.gameObject.SetActive(true);
	}
	private void HandleCloseEvent(){
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Passes true as the last argument, while HandleShare1Event passes false. Which text is sent
	/// depends only on the configured app name.
	/// </summary>
	private void HandleShare0Event(){
		if (GameConfig.CONFIG_ZYF_PAYMENT_APPNAME.Equals ("黑皮麻将")) {
			ShopManager.GetInstance().ShareMessage("黑皮麻将：经典玩法,乐在其中", "快跟我一起玩经典黑皮麻将吧！", "https://download.example/share", true);		
		} else {
			ShopManager.GetInstance().ShareMessage("浙西游戏大厅：经典玩法,乐在其中", "快跟我一起玩经典浙西棋牌游戏吧！", "https://download.example/share", true);		
		}
	}
	private void HandleShare1Event(){
		if (GameConfig.CONFIG_ZYF_PAYMENT_APPNAME.Equals ("黑皮麻将")) {
			ShopManager.GetInstance().ShareMessage("黑皮麻将：经典玩法,乐在其中", "快跟我一起玩经典黑皮麻将吧！", "https://download.example/share", false);
		} else {
			ShopManager.GetInstance().ShareMessage("浙西游戏大厅：经典玩法,乐在其中", "快跟我一起玩经典浙西棋牌游戏吧！", "https://download.example/share", false);
		}
	}
}
