/*
 * Message whose body carries only a userid string, sent alongside the usual cmd int.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_PLAYER_OFFLINE_body
	{
		public string userid;

		public SC_CMD_PLAYER_OFFLINE_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_PLAYER_OFFLINE
	{
		public int cmd;

		public SC_CMD_PLAYER_OFFLINE_body body;

		public SC_CMD_PLAYER_OFFLINE()
		{
		}
	}
}
