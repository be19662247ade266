/*
 * Game message shapes for both directions, each with cmd, a subcmd int and a body. Each body's
 * only field is a privatedata string, so any further content has to be carried inside that string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_GAME_MESSAGE_body
	{
		public string privatedata;

		public CS_CMD_GAME_MESSAGE_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_GAME_MESSAGE
	{
		public int cmd;

		public int subcmd;

		public CS_CMD_GAME_MESSAGE_body body;

		public CS_CMD_GAME_MESSAGE()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_MESSAGE_body
	{
		public string privatedata;

		public SC_CMD_GAME_MESSAGE_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_MESSAGE
	{
		public int cmd;

		public int subcmd;

		public SC_CMD_GAME_MESSAGE_body body;

		public SC_CMD_GAME_MESSAGE()
		{
		}
	}
}
