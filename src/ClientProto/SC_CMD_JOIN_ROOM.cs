/*
 * Join-room shapes, plus the RoomDetail and RoomMember types that the create-room and current-room
 * messages also use. The CS_ body sends only a roomid. The SC_ body carries result, roominfo and
 * error, the same fields as the create-room body, and adds a bInGame flag.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_JOIN_ROOM_body
	{
		public string roomid;

		public CS_CMD_JOIN_ROOM_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_JOIN_ROOM
	{
		public int cmd;

		public CS_CMD_JOIN_ROOM_body body;

		public CS_CMD_JOIN_ROOM()
		{
		}
	}

	[Serializable]
	public class SC_CMD_JOIN_ROOM_body
	{
		public bool result;

		public RoomDetail roominfo;

		public string error;

		public bool bInGame;

		public SC_CMD_JOIN_ROOM_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_JOIN_ROOM
	{
		public int cmd;

		public SC_CMD_JOIN_ROOM_body body;

		public SC_CMD_JOIN_ROOM()
		{
		}
	}

	[Serializable]
	public class RoomMember
	{
		public string id;

		public string name;

		public string ip;

		public string icon;

		public int chair;

		public int sex;

		public bool bReady;
	}

	[Serializable]
	public class RoomDetail
	{
		/// <summary>
		/// Array of RoomMember entries, each with its own chair int and bReady flag; it is null
		/// until assigned.
		/// </summary>
		public RoomMember[] memberlist;

		public string ownerid;

		public string gameid;

		public string roomid;

		public string privaterule;

		public int playercount;

		public int gamecount;
	}
}
