/*
 * Shop shapes. The CS_ type carries cmd only. The SC_ body carries an isPayed flag and an itemList
 * of ShopConfigItem entries, each holding itemID, price and discountprice ints and three text
 * strings.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_QUERY_SHOP_body
	{
		public bool isPayed;

		public ShopConfigItem[] itemList;

		public SC_CMD_QUERY_SHOP_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_QUERY_SHOP
	{
		public int cmd;

		public SC_CMD_QUERY_SHOP_body body;

		public SC_CMD_QUERY_SHOP()
		{
		}
	}

	[Serializable]
	public class CS_CMD_QUERY_SHOP
	{
		public int cmd;

		public CS_CMD_QUERY_SHOP()
		{
		}
	}

	[Serializable]
	public class ShopConfigItem
	{
		public int itemID;

		public int price;

		public int discountprice;

		public string itemSubject;

		public string itemText;

		public string addtionText;
	}
}
