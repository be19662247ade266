/*
 * Wire shapes for phone sign-up: each message pairs an int cmd with a body; one asks for an auth
 * code, one submits code, nickname, number and password, and the reply returns a result flag and
 * account.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_PHONE_AUTH_body
	{
		public string countryCode;

		public string authCode;

		public string nickName;

		public string phoneNum;

		public string passwd;
	}

	[Serializable]
	public class CS_CMD_PHONE_AUTH
	{
		public int cmd;

		public CS_CMD_PHONE_AUTH_body body;
	}

	[Serializable]
	public class CS_CMD_PHONE_REQ_AUTHCODE_body
	{
		public string countryCode;

		public string phoneNum;
	}

	[Serializable]
	public class CS_CMD_PHONE_REQ_AUTHCODE
	{
		public int cmd;

		public CS_CMD_PHONE_REQ_AUTHCODE_body body;
	}

	[Serializable]
	public class SC_CMD_PHONE_AUTH_body
	{
		public bool result;

		public string account;
	}

	[Serializable]
	public class SC_CMD_PHONE_AUTH
	{
		public int cmd;

		public SC_CMD_PHONE_AUTH_body body;
	}
}
