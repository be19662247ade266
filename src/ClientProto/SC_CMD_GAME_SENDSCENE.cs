/*
 * Message whose body is a single privatedata string; cmd stays 0 and body null until set.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_GAME_SENDSCENE_body
	{
		public string privatedata;

		public SC_CMD_GAME_SENDSCENE_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_SENDSCENE
	{
		public int cmd;

		public SC_CMD_GAME_SENDSCENE_body body;

		public SC_CMD_GAME_SENDSCENE()
		{
		}
	}
}
