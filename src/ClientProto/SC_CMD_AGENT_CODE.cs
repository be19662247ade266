/*
 * Message shapes for the agent query and agent code exchanges. Each top-level type is a wrapper
 * holding an int cmd and, except the bare CS_CMD_AGENT_QUERY, a body object. The empty
 * constructors set nothing, so cmd starts at 0 and body at null until the sender fills them in.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_AGENT_QUERY
	{
		public int cmd;

		public CS_CMD_AGENT_QUERY()
		{
		}
	}

	[Serializable]
	public class SC_CMD_AGENT_QUERY_body
	{
		public string content;

		public SC_CMD_AGENT_QUERY_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_AGENT_QUERY
	{
		public int cmd;

		public SC_CMD_AGENT_QUERY_body body;

		public SC_CMD_AGENT_QUERY()
		{
		}
	}

	[Serializable]
	public class CS_CMD_AGENT_CODE_body
	{
		public string agentCode;

		public CS_CMD_AGENT_CODE_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_AGENT_CODE
	{
		public int cmd;

		public CS_CMD_AGENT_CODE_body body;

		public CS_CMD_AGENT_CODE()
		{
		}
	}

	[Serializable]
	public class SC_CMD_AGENT_CODE_body
	{
		public bool result;

		public string errmsg;

		public SC_CMD_AGENT_CODE_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_AGENT_CODE
	{
		public int cmd;

		public SC_CMD_AGENT_CODE_body body;

		public SC_CMD_AGENT_CODE()
		{
		}
	}
}
