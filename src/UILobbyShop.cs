/*
 * Shop panel that asks the server for the item list each time it is enabled and builds one cell
 * per item from a prefab under mRoot. OnEnable sends the query, and HandleQueryShop stores the
 * list and the first-pay flag, then rebuilds the cells. A cell click asks for an order, and
 * HandleGenerateOrder finds the matching item and calls Pay. OnPaymentCallback then clears
 * first-pay and asks the server to refresh assets.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientProto;

public class UILobbyShop : MonoBehaviour {
	
	[SerializeField]
	private Button mCloseButton = null;

	[SerializeField]
	private GameObject mRoot = null;

	[SerializeField]
	private GameObject mShopItemPrefab = null;

	/// <summary>
	/// True while the server reports that the player has not paid yet. It is passed to each cell to
	/// show the first-pay marker.
	/// </summary>
	private bool mFirstPay = false;

	private List<ShopConfigItem> mShopDataList = null;

	private List<GameObject> mCellList = new List<GameObject>();

	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable(){
		mCloseButton.onClick.AddListener (HandleCloseEvent);
		
		NetworkManager.AddListerner (command.CMD_QUERY_SHOP, HandleQueryShop);
		
		NetworkManager.AddListerner (command.CMD_GENERATE_ORDER, HandleGenerateOrder);
				
		// Sent after the listeners are registered so the reply cannot arrive unhandled.
		SendQueryShop ();
	}

	private void SendQueryShop(){
		CS_CMD_QUERY_SHOP cs = new CS_CMD_QUERY_SHOP ();
		cs.cmd = (int)command.CMD_QUERY_SHOP;
		NetworkManager.Send (JsonUtility.ToJson (cs), false);
	}
	
	void OnDisable(){
		mCloseButton.onClick.RemoveListener (HandleCloseEvent);
		
		NetworkManager.RemoveListerner (command.CMD_QUERY_SHOP, HandleQueryShop);

		NetworkManager.RemoveListerner (command.CMD_GENERATE_ORDER, HandleGenerateOrder);

	}

	/// <summary>
	/// Any nonzero errorCode is only logged. On success, every cell's first-pay marker is cleared
	/// before the refresh request is sent.
	/// </summary>
	public void OnPaymentCallback(int errorCode, string strOrderID, int money){
		if (errorCode != 0) {
			Debug.LogError("payment error:" + errorCode);
			return;
		}
		mFirstPay = false;
		for (int i = 0; i < mCellList.Count; i ++) {
			mCellList[i].GetComponent<UILobbyShopItem>().SetFirstPay(mFirstPay);
		}
		//通知服务器某用户完成购买，刷新资产
		CS_CMD_REFRESH_ASSET cs = new CS_CMD_REFRESH_ASSET ();
		cs.cmd = (int)command.CMD_REFRESH_ASSET;
		NetworkManager.Send (JsonUtility.ToJson (cs), false);
	}

	private void HandleQueryShop(JsonMessage jsonMsg){
		if (jsonMsg == null) {
			return;
		}
		SC_CMD_QUERY_SHOP recvData = jsonMsg.Parse<SC_CMD_QUERY_SHOP> ();
		mFirstPay = !recvData.body.isPayed;
		mShopDataList = new List<ClientProto.ShopConfigItem> (recvData.body.itemList);
		SetShopData (mShopDataList);
	}

	private void HandleGenerateOrder(JsonMessage jsonMsg){
		if (jsonMsg == null) {
			return;
		}
		SC_CMD_GENERATE_ORDER recvData = jsonMsg.Parse<SC_CMD_GENERATE_ORDER> ();
		ShopConfigItem shopItem = null;
		// Matches the order reply to the first item with the same itemID from the last query. If
		// none matches, no payment is started.
		for (int i = 0; i < mShopDataList.Count; i ++) {
			if (mShopDataList[i].itemID == recvData.body.itemId) {
				shopItem = mShopDataList[i];
				break;
			}
		}
		if (shopItem == null) {
			return;
		}
		ShopManager.GetInstance ().Pay (shopItem.discountprice, shopItem.itemSubject, shopItem.itemText, recvData.body.orderID);
	}

	void OnDestroy(){
		mCloseButton = null;
		mRoot = null;
		mShopItemPrefab = null;
		for (int i = 0; i < mCellList.Count; i ++) {
			mCellList[i] = null;
		}
		mCellList = null;
	}

	public void SetShopData(List<ShopConfigItem> shopItemList){
		//清理
		for (int i = 0; i < mRoot.transform.childCount; i ++) {
			Destroy(mRoot.transform.GetChild(i).gameObject);
		}
		mCellList.Clear ();
		for (int i = 0; i < shopItemList.Count; i ++) {
			GameObject item = (GameObject)Instantiate(mShopItemPrefab);
			if (item != null) {
				item.SetActive(true);
				item.transform.parent = mRoot.transform;
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = new Vector3(1, 1, 1);
				UILobbyShopItem itemComponent = item.GetComponent<UILobbyShopItem>();
				if (itemComponent != null) {
					itemComponent.SetDisplay(shopItemList[i], mFirstPay);
				}
				mCellList.Add(item);
			}
		}
		// The content height is the rounded-up row count times the cell height. For example, 7
		// items with constraintCount 3 give 2 full rows plus 1 for the remainder, so 3 rows.
		GridLayoutGroup gridLayout = mRoot.GetComponent<GridLayoutGroup>();
		int itemCount = shopItemList.Count;
		int row = itemCount / gridLayout.constraintCount;
		if (itemCount % gridLayout.constraintCount > 0) {
			row += 1;
		}
		RectTransform rtTransform = mRoot.GetComponent<RectTransform>();
		rtTransform.sizeDelta = new Vector2(0, gridLayout.cellSize.y * row);
	}

	public void SetDisplay(){
		this.gameObject.SetActive (true);
	}
	private void HandleCloseEvent(){
		SoundManager.GetInstance ().PlaySound("13dao_BUTTON_CLOSE");
		this.gameObject.SetActive (false);
	}
}
