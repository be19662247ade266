/*
 * One shop cell. SetDisplay fills the texts and markers from a ShopConfigItem, and a click sends
 * an order request for that item's ID; the shop panel handles the server's reply.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UILobbyShopItem : MonoBehaviour {
	public Text mSubject = null;

	public Text mNormalPrice = null;

	public Text mDiscountPrice = null;

	public Text mAdditionText = null;

	public Image mLine = null;

	public GameObject mAddTionObj = null;

	public GameObject mFirstPayNotifyObj = null;

	public Button mShopItemButton = null;

	private ShopConfigItem mShopItemData = null;

	private bool mFirstPay = false;

	// Use this for initialization
	void Start () {
		
	}

	public ShopConfigItem GetShopItemData(){
		return mShopItemData;
	}
	
	void OnEnable(){
		mShopItemButton.onClick.AddListener (HandleShopItemClickEvent);
	}
	
	void OnDisable(){
		mShopItemButton.onClick.RemoveListener (HandleShopItemClickEvent);
	}

	void OnDestroy() {
		mShopItemButton = null;
	}

	public Sprite LoadResSprite(string strName){
		object temp = Resources.Load ("Shop/" + strName, typeof(Sprite));
		return temp as Sprite;
	}

	public void SetDisplay(ShopConfigItem shopItemData, bool isFirstPay){
		mShopItemData = shopItemData;

		mSubject.text = mShopItemData.itemSubject;
		
		// Prices are stored in hundredths, so 650 shows as ¥6.5.
		mNormalPrice.text = "¥" + mShopItemData.price / 100.0f;
		
		mDiscountPrice.text = "¥" + mShopItemData.discountprice / 100.0f;
		
		mAdditionText.text = mShopItemData.addtionText == null ? string.Empty : mShopItemData.addtionText;

		mAddTionObj.SetActive (mShopItemData.addtionText != null && mShopItemData.addtionText.Length > 0);

		// When price equals discountprice, the discounted text and the line image are both hidden.
		mDiscountPrice.gameObject.SetActive (mShopItemData.price == mShopItemData.discountprice ? false : true);

		mLine.gameObject.SetActive (mShopItemData.price == mShopItemData.discountprice ? false : true);

		mFirstPayNotifyObj.gameObject.SetActive (isFirstPay);
	}

	/// <summary>
	/// Redraws the cell from the stored item data, so it must only be called after SetDisplay has
	/// set that data.
	/// </summary>
	public void SetFirstPay(bool v){
		mFirstPay = v;
		UpdateUI ();
	}
	
	private void UpdateUI(){
		SetDisplay (mShopItemData, mFirstPay);
	}
	
	private void HandleShopItemClickEvent(){
		//发送购买指令
		CS_CMD_GENERATE_ORDER cs = new CS_CMD_GENERATE_ORDER ();
		cs.cmd = (int)command.CMD_GENERATE_ORDER;
		cs.body = new CS_CMD_GENERATE_ORDER_body ();
		cs.body.itemId = mShopItemData.itemID;
		
		NetworkManager.Send (JsonUtility.ToJson (cs), false);
	}
}
