/*
 * Room-creation message shapes. The CS_ body carries gameid, mode, gamecount, playercount, payWay
 * and a privaterule string. The SC_ body carries a result flag, an error string and a RoomDetail,
 * a type declared with the join-room shapes.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_CREATE_ROOM
	{
		public int cmd;

		public CS_CMD_CREATE_ROOM_body body;

		public CS_CMD_CREATE_ROOM()
		{
		}
	}

	[Serializable]
	public class SC_CMD_CREATE_ROOM_body
	{
		public bool result;

		public RoomDetail roominfo;

		public string error;

		public SC_CMD_CREATE_ROOM_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_CREATE_ROOM
	{
		public int cmd;

		public SC_CMD_CREATE_ROOM_body body;

		public SC_CMD_CREATE_ROOM()
		{
		}
	}

	[Serializable]
	public class CS_CMD_CREATE_ROOM_body
	{
		public string gameid;

		public int mode;

		public int gamecount;

		public int playercount;

		public int payWay;

		public string privaterule;
	}
}
