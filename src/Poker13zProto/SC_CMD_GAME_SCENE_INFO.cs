/*
 * Poker13z scene-info message. Its body carries iCurTurn and a memeberList array of MemberPrivate
 * entries, each an iCharId with an iScore.
 */
using System;

namespace Poker13zProto
{
	[Serializable]
	public class MemberPrivate
	{
		public int iCharId;

		public int iScore;

		public MemberPrivate()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_SCENE_INFO_body
	{
		public int iCurTurn;

		public MemberPrivate[] memeberList;

		public SC_CMD_GAME_SCENE_INFO_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_SCENE_INFO
	{
		public int cmd;

		public SC_CMD_GAME_SCENE_INFO_body body;

		public SC_CMD_GAME_SCENE_INFO()
		{
		}
	}
}
