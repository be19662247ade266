/*
 * Game-record shapes plus GameRecordSaveDB. A GameRecordItem holds a roomid, a time string, an
 * isWin flag and a scoreList of playerName and score pairs. GameRecordSaveDB and the SC_ body both
 * hold a GameRecordItem[] recordList, so one array can be assigned to the other. Such an
 * assignment shares the array rather than copying it.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_GAMERECORD_body
	{
		public int gameid;

		public CS_CMD_QUERY_GAMERECORD_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_QUERY_GAMERECORD
	{
		public int cmd;

		public CS_CMD_QUERY_GAMERECORD_body body;

		public CS_CMD_QUERY_GAMERECORD()
		{
		}
	}

	[Serializable]
	public class GameRecordPlayerScore
	{
		public string playerName;

		public int score;

		public GameRecordPlayerScore()
		{
		}
	}

	[Serializable]
	public class GameRecordItem
	{
		public string roomid;

		public string time;

		public GameRecordPlayerScore[] scoreList;

		public bool isWin;

		public GameRecordItem()
		{
		}
	}

	[Serializable]
	public class GameRecordSaveDB
	{
		public GameRecordItem[] recordList;

		public GameRecordSaveDB()
		{
		}
	}

	[Serializable]
	public class SC_CMD_QUERY_GAMERECORD_body
	{
		public GameRecordItem[] recordList;

		public SC_CMD_QUERY_GAMERECORD_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_QUERY_GAMERECORD
	{
		public int cmd;

		public SC_CMD_QUERY_GAMERECORD_body body;

		public SC_CMD_QUERY_GAMERECORD()
		{
		}
	}
}
