/*
 * Chat message shapes in which one chatContent type is used on both sides. The CS_ body wraps a
 * single chatContent, and the SC_ body pairs that content with a playerId string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class chatContent
	{
		public int type;

		public string tent;

		public chatContent()
		{
		}
	}

	[Serializable]
	public class CS_CMD_CHAT_body
	{
		public chatContent content;

		public CS_CMD_CHAT_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_CHAT
	{
		public int cmd;

		public CS_CMD_CHAT_body body;

		public CS_CMD_CHAT()
		{
		}
	}

	[Serializable]
	public class SC_CMD_CHAT_body
	{
		public string playerId;

		public chatContent content;

		public SC_CMD_CHAT_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_CHAT
	{
		public int cmd;

		public SC_CMD_CHAT_body body;

		public SC_CMD_CHAT()
		{
		}
	}
}
