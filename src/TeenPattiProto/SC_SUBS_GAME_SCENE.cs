/*
 * TeenPatti sub-message shapes. They cover the private rule limits, the sideshow request and
 * confirm, the see, pack, follow and show messages, and the scene snapshot. Chairs are ints and
 * cards are int arrays named szCardList. ScoreInfo, GameSceneStatusFree, GameSceneStatusPlay,
 * SC_SUBS_GAME_START and SC_SUBS_GAME_SCENE reuse names found in LpmjProto but are separate types.
 * A file that imports both namespaces must therefore qualify them.
 */
using System;

namespace TeenPattiProto
{
	[Serializable]
	public class TeenPattiPrivateRule
	{
		public int totalStakeLimit;

		public int blindLimit;

		public TeenPattiPrivateRule()
		{
		}
	}

	[Serializable]
	public class CS_SUBS_GAME_SIDESHOW_CONFIRM
	{
		public bool isAccept;

		public CS_SUBS_GAME_SIDESHOW_CONFIRM()
		{
		}
	}

	/// <summary>
	/// recvChair and reqchair name the two chairs involved, and stake is sent with them as an int.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_SIDESHOW_REQUEST
	{
		public int recvChair;

		public int reqchair;

		public int stake;

		public SC_SUBS_GAME_SIDESHOW_REQUEST()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int bankUser;

		public int curTurn;

		public int totalTurn;

		public int stake;

		public int totalStake;

		public int waitTime;

		public ScoreInfo[] scoreList;

		public int totalTurnTime;

		public SC_SUBS_GAME_START()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_SEE
	{
		public int chair;

		public int[] szCardList;

		public bool isMyOpTurn;

		public int stake;

		public SC_SUBS_GAME_SEE()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_PACK
	{
		public int chair;

		public SC_SUBS_GAME_PACK()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_FLLOW
	{
		public int chair;

		public int stake;

		public int totoalStake;

		public SC_SUBS_GAME_FLLOW()
		{
		}
	}

	/// <summary>
	/// Adds playerList and winChair to the isAccept flag that CS_SUBS_GAME_SIDESHOW_CONFIRM carries
	/// on its own.
	/// </summary>
	[Serializable]
	public class SC_CS_SUBS_GAME_SIDESHOW_CONFIRM
	{
		public bool isAccept;

		public PlayerCardInfo[] playerList;

		public int winChair;

		public SC_CS_SUBS_GAME_SIDESHOW_CONFIRM()
		{
		}
	}

	[Serializable]
	public class PlayerCardInfo
	{
		public int chair;

		public int[] szCardList;

		public PlayerCardInfo()
		{
		}
	}

	/// <summary>
	/// Like the confirm message, this one pairs a playerList of PlayerCardInfo with a winChair, and
	/// adds showChair and showStake.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_SHOW
	{
		public PlayerCardInfo[] playerList;

		public int winChair;

		public int showChair;

		public int showStake;

		public SC_SUBS_GAME_SHOW()
		{
		}
	}

	[Serializable]
	public class ScoreInfo
	{
		public int chair;

		public int score;

		public ScoreInfo()
		{
		}
	}

	[Serializable]
	public class StakeInfo
	{
		public int chair;

		public int stake;

		public StakeInfo()
		{
		}
	}

	[Serializable]
	public class GameSceneStatusFree
	{
		public ScoreInfo[] scoreList;

		public GameSceneStatusFree()
		{
		}
	}

	/// <summary>
	/// Unlike the Lpmj type of the same name, this one holds stake, timing and wait fields plus a
	/// scoreList of this namespace's ScoreInfo.
	/// </summary>
	[Serializable]
	public class GameSceneStatusPlay
	{
		public int bankUser;

		public bool isPassedWait;

		public int waitTime;

		public int curUser;

		public int curStake;

		public int leftTime;

		public int totalTurnTime;

		public int totalStake;

		public ScoreInfo[] scoreList;

		public GameSceneStatusPlay()
		{
		}
	}

	/// <summary>
	/// Adds a selfScore int that the Lpmj scene type lacks; statusFree and statusPlay are each null
	/// until assigned.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_SCENE
	{
		public bool isInGame;

		public int curTurn;

		public int totoalTurn;

		public int selfScore;

		public GameSceneStatusFree statusFree;

		public GameSceneStatusPlay statusPlay;

		public SC_SUBS_GAME_SCENE()
		{
		}
	}
}
