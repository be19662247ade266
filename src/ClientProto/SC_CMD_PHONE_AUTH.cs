using System;

namespace ClientProto
{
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
