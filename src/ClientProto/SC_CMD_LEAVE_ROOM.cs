/*
 * Leave-room shapes. The CS_ type is cmd alone, and the SC_ body carries a userid, an error string
 * and an int remain.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_LEAVE_ROOM
	{
		public int cmd;

		public CS_CMD_LEAVE_ROOM()
		{
		}
	}

	[Serializable]
	public class SC_CMD_LEAVE_ROOM_body
	{
		public string userid;

		public string error;

		public int remain;

		public SC_CMD_LEAVE_ROOM_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_LEAVE_ROOM
	{
		public int cmd;

		public SC_CMD_LEAVE_ROOM_body body;

		public SC_CMD_LEAVE_ROOM()
		{
		}
	}
}
