/*
 * Login shapes. The CS_ body carries account, password, accesstoken and openid strings plus an int
 * channel. The SC_ body carries a result flag, an errmsg string and an AccountBaseInfo with name,
 * icon, card and vipTime.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_LOGIN_body
	{
		public string account;

		public string password;

		public string accesstoken;

		public string openid;

		public int channel;

		public CS_CMD_LOGIN_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_LOGIN
	{
		public int cmd;

		public CS_CMD_LOGIN_body body;

		public CS_CMD_LOGIN()
		{
		}
	}

	[Serializable]
	public class SC_CMD_LOGIN_body
	{
		public bool result;

		public AccountBaseInfo data;

		public string errmsg;

		public SC_CMD_LOGIN_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_LOGIN
	{
		public int cmd;

		public SC_CMD_LOGIN_body body;

		public SC_CMD_LOGIN()
		{
		}
	}

	[Serializable]
	public class AccountBaseInfo
	{
		public string name;

		public string id;

		public string icon;

		public int card;

		public int vipTime;
	}
}
