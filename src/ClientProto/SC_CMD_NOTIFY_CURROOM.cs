/*
 * Message whose body has an existroom flag and a roomlist array of RoomDetail; roomlist stays null
 * until it is assigned.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_NOTIFY_CURROOM_body
	{
		public bool existroom;

		public RoomDetail[] roomlist;

		public SC_CMD_NOTIFY_CURROOM_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_NOTIFY_CURROOM
	{
		public int cmd;

		public SC_CMD_NOTIFY_CURROOM_body body;

		public SC_CMD_NOTIFY_CURROOM()
		{
		}
	}
}
