/*
 * Order-generation shapes. The CS_ body sends only an itemId. The SC_ body holds an itemId
 * together with an orderID string.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_GENERATE_ORDER_body
	{
		public int itemId;

		public string orderID;

		public SC_CMD_GENERATE_ORDER_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GENERATE_ORDER
	{
		public int cmd;

		public SC_CMD_GENERATE_ORDER_body body;

		public SC_CMD_GENERATE_ORDER()
		{
		}
	}

	[Serializable]
	public class CS_CMD_GENERATE_ORDER_body
	{
		public int itemId;

		public CS_CMD_GENERATE_ORDER_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_GENERATE_ORDER
	{
		public int cmd;

		public CS_CMD_GENERATE_ORDER_body body;

		public CS_CMD_GENERATE_ORDER()
		{
		}
	}
}
