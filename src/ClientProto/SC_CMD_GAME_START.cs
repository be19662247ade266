/*
 * Same layout as the send-scene message: a cmd plus a body that holds only a privatedata string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_GAME_START_body
	{
		public string privatedata;

		public SC_CMD_GAME_START_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_START
	{
		public int cmd;

		public SC_CMD_GAME_START_body body;

		public SC_CMD_GAME_START()
		{
		}
	}
}
