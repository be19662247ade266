/*
 * Game list message whose body holds an array of GameDefineInfo entries, each a gameid and name
 * string. ServerInfo reuses the same entry type.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class GameDefineInfo
	{
		public string gameid;

		public string name;

		public GameDefineInfo()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAMELIST_body
	{
		public GameDefineInfo[] gamelist;

		public SC_CMD_GAMELIST_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAMELIST
	{
		public int cmd;

		public SC_CMD_GAMELIST_body body;

		public SC_CMD_GAMELIST()
		{
		}
	}
}
