/*
 * Shapes for the REAY command. The CS_ type has only cmd, while the SC_ body carries result, a
 * userid and an error string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_GAME_REAY
	{
		public int cmd;

		public CS_CMD_GAME_REAY()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_REAY_body
	{
		public bool result;

		public string userid;

		public string error;

		public SC_CMD_GAME_REAY_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_REAY
	{
		public int cmd;

		public SC_CMD_GAME_REAY_body body;

		public SC_CMD_GAME_REAY()
		{
		}
	}
}
