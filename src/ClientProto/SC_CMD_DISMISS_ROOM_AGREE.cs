/*
 * Shapes for the room-dismiss vote and its outcome. The CS_ body carries a single bAgree flag. The
 * SC_ body holds a remaindSec int, an applyUserId string and a chooseList array of LeaveChoose
 * entries, each pairing a userid with an int chooseState. A separate SC_CMD_ROOM_DISMISS message
 * carries only a result flag.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_DISMISS_ROOM_AGREE_body
	{
		public bool bAgree;

		public CS_CMD_DISMISS_ROOM_AGREE_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_DISMISS_ROOM_AGREE
	{
		public int cmd;

		public CS_CMD_DISMISS_ROOM_AGREE_body body;

		public CS_CMD_DISMISS_ROOM_AGREE()
		{
		}
	}

	[Serializable]
	public class LeaveChoose
	{
		public string userid;

		public int chooseState;

		public LeaveChoose()
		{
		}
	}

	[Serializable]
	public class SC_CMD_DISMISS_ROOM_AGREE_body
	{
		public LeaveChoose[] chooseList;

		public int remaindSec;

		public string applyUserId;

		public SC_CMD_DISMISS_ROOM_AGREE_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_DISMISS_ROOM_AGREE
	{
		public int cmd;

		public SC_CMD_DISMISS_ROOM_AGREE_body body;

		public SC_CMD_DISMISS_ROOM_AGREE()
		{
		}
	}

	[Serializable]
	public class SC_CMD_ROOM_DISMISS_body
	{
		public bool result;

		public SC_CMD_ROOM_DISMISS_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_ROOM_DISMISS
	{
		public int cmd;

		public SC_CMD_ROOM_DISMISS_body body;

		public SC_CMD_ROOM_DISMISS()
		{
		}
	}
}
