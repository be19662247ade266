/*
 * Poker13z game-over message. Its body holds a playerGameResList array of PlayerGameInfo, each
 * with a chairId, win, lose and peace counts, and a totalScore.
 */
using System;

namespace Poker13zProto
{
	[Serializable]
	public class PlayerGameInfo
	{
		public int chairId;

		public int winCount;

		public int loseCount;

		public int peaceCount;

		public int totalScore;

		public PlayerGameInfo()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_OVER_body
	{
		public PlayerGameInfo[] playerGameResList;

		public SC_CMD_GAME_OVER_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_GAME_OVER
	{
		public int cmd;

		public SC_CMD_GAME_OVER_body body;

		public SC_CMD_GAME_OVER()
		{
		}
	}
}
