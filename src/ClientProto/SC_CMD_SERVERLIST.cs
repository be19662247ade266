/*
 * Server list message in which each ServerInfo gives a host string and an int port. Each entry
 * also has a gamelist of GameDefineInfo, the entry type reused from the game-list message.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class ServerInfo
	{
		public string id;

		public string host;

		public int port;

		public GameDefineInfo[] gamelist;

		public ServerInfo()
		{
		}
	}

	[Serializable]
	public class SC_CMD_SERVERLIST_body
	{
		public ServerInfo[] serverlist;

		public SC_CMD_SERVERLIST_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_SERVERLIST
	{
		public int cmd;

		public SC_CMD_SERVERLIST_body body;

		public SC_CMD_SERVERLIST()
		{
		}
	}
}
