/*
 * Registration shapes. The CS_ body sends an account string and a password string. The SC_ body
 * carries only a result flag, which stays false until it is set.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_REGISTER_body
	{
		public string account;

		public string password;

		public CS_CMD_REGISTER_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_REGISTER
	{
		public int cmd;

		public CS_CMD_REGISTER_body body;

		public CS_CMD_REGISTER()
		{
		}
	}

	[Serializable]
	public class SC_CMD_REGISTER_body
	{
		public bool result;

		public SC_CMD_REGISTER_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_REGISTER
	{
		public int cmd;

		public SC_CMD_REGISTER_body body;

		public SC_CMD_REGISTER()
		{
		}
	}
}
