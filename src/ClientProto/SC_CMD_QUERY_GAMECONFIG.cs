/*
 * Game-config shapes. The CS_ body names a gameid and a mode. The SC_ body returns the gameid, a
 * result flag, an errmsg string and a configList of GameConfigInfo entries, each pairing a
 * gamecount with a cost.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_QUERY_GAMECONFIG_body
	{
		public string gameid;

		public int mode;

		public CS_CMD_QUERY_GAMECONFIG_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_QUERY_GAMECONFIG
	{
		public int cmd;

		public CS_CMD_QUERY_GAMECONFIG_body body;

		public CS_CMD_QUERY_GAMECONFIG()
		{
		}
	}

	[Serializable]
	public class GameConfigInfo
	{
		public int gamecount;

		public int cost;

		public GameConfigInfo()
		{
		}
	}

	[Serializable]
	public class SC_CMD_QUERY_GAMECONFIG
	{
		public int cmd;

		public SC_CMD_QUERY_GAMECONFIG_body body;

		public SC_CMD_QUERY_GAMECONFIG()
		{
		}
	}

	[Serializable]
	public class SC_CMD_QUERY_GAMECONFIG_body
	{
		public string gameid;

		public bool result;

		public GameConfigInfo[] configList;

		public string errmsg;
	}
}
