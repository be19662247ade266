/*
 * Sub-message shapes for Lpmj, in which every card is a plain int, so hands, discards, groups and
 * ting lists are all int arrays. SC_SUBS_GAME_SCENE holds the turn counts and two fields, a
 * GameSceneStatusFree and a GameSceneStatusPlay. The play status nests GameScenePlayerInfo entries
 * and an SC_SUBS_OPERATE_NOTIFY. ScoreInfo, GameSceneStatusFree, GameSceneStatusPlay,
 * SC_SUBS_GAME_START and SC_SUBS_GAME_SCENE share names with TeenPattiProto types but are distinct
 * types. A file that imports both namespaces must therefore qualify them.
 */
using System;

namespace LpmjProto
{
	[Serializable]
	public class LpmjPrivateRule
	{
		public bool isLimit;

		public int limitScore;

		public LpmjPrivateRule()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_REMOVEDISCARD
	{
		public int chair;

		public SC_SUBS_GAME_REMOVEDISCARD()
		{
		}
	}

	/// <summary>
	/// Declares no fields, so an instance carries no data.
	/// </summary>
	[Serializable]
	public class SC_GAME_SCENE_BODY
	{
		public SC_GAME_SCENE_BODY()
		{
		}
	}

	/// <summary>
	/// Pairs one outcard int with a szCardList array of card ints.
	/// </summary>
	[Serializable]
	public class TingDetail
	{
		public int outcard;

		public int[] szCardList;

		public TingDetail()
		{
		}
	}

	[Serializable]
	public class CS_SUBS_GAME_POPCARD
	{
		public int outCard;

		public CS_SUBS_GAME_POPCARD()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_POPCARD
	{
		public int userChair;

		public int outCard;

		public SC_SUBS_GAME_POPCARD()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_PUSHCARD
	{
		public int userChair;

		public int card;

		public bool isTail;

		public SC_SUBS_GAME_PUSHCARD()
		{
		}
	}

	/// <summary>
	/// Carries the two game counters, the huCard and huProvide ints, and a resultList of
	/// PlayerConcludeInfo, each entry naming its own chair in a field.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_CONCLUDE
	{
		public int totalGameCnt;

		public int finishGameCnt;

		public int huCard;

		public int huProvide;

		public PlayerConcludeInfo[] resultList;

		public SC_SUBS_GAME_CONCLUDE()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_RECORD
	{
		public PlayerGameRecord[] szRecordList;

		public SC_SUBS_GAME_RECORD()
		{
		}
	}

	[Serializable]
	public class CS_SUBS_GAME_OPERATE
	{
		public int operate;

		public int gangCard;

		public int[] chiList;

		public CS_SUBS_GAME_OPERATE()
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
	public class GameSceneStatusFree
	{
		public ScoreInfo[] scoreList;

		public GameSceneStatusFree()
		{
		}
	}

	/// <summary>
	/// Groups a cardList with a chiCard int and an isAnGang flag; both PlayerConcludeInfo and
	/// GameScenePlayerInfo use this type in their cardGroupList.
	/// </summary>
	[Serializable]
	public class CardGroup
	{
		public int groupType;

		public bool isAnGang;

		public int[] cardList;

		public int chiCard;

		public CardGroup()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_SCENE
	{
		public bool isInGame;

		public int curTurn;

		public int totoalTurn;

		public GameSceneStatusFree statusFree;

		public GameSceneStatusPlay statusPlay;

		public SC_SUBS_GAME_SCENE()
		{
		}
	}

	[Serializable]
	public class SC_SUBS_GAME_ADDDISCARD
	{
		public int chair;

		public int card;

		public SC_SUBS_GAME_ADDDISCARD()
		{
		}
	}

	/// <summary>
	/// Declares no constructor, so only the implicit parameterless one exists; sliceCount and
	/// szCardList are null until set.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int curTurn;

		public int totalTurn;

		public int bankUser;

		public int[] sliceCount;

		public int tail;

		public int magicIndex;

		public int[] szCardList;
	}

	/// <summary>
	/// Combines an operateMask int with operateCard, an isOwnTake flag and the chi, self-gang and
	/// ting lists; GameSceneStatusPlay reuses it as operateInfo.
	/// </summary>
	[Serializable]
	public class SC_SUBS_OPERATE_NOTIFY
	{
		public int operateMask;

		public int operateCard;

		public bool isOwnTake;

		public int[] chiList;

		public int[] szSelfGangList;

		public TingDetail[] szTingList;
	}

	[Serializable]
	public class SC_SUBS_GAME_OPERATE
	{
		public int chair;

		public int operate;

		public int operateCard;

		public bool isAnGang;

		public int[] chiList;

		public int leftHandCardCnt;
	}

	[Serializable]
	public class PlayerConcludeInfo
	{
		public int chair;

		public int huType;

		public int huKindMask;

		public int huScore;

		public int baoScore;

		public int resultScore;

		public CardGroup[] cardGroupList;

		public int[] handCardList;
	}

	[Serializable]
	public class PlayerGameRecord
	{
		public int chair;

		public int zimoCnt;

		public int jiepaoCnt;

		public int dianpaoCnt;

		public int dabaoCnt;

		public int totalScore;

		public bool isBigWin;

		public bool isBigPao;
	}

	/// <summary>
	/// handCardCount is a separate int from handCardList, so the count is still present when the
	/// list is null.
	/// </summary>
	[Serializable]
	public class GameScenePlayerInfo
	{
		public int chiar;

		public int score;

		public int handCardCount;

		public int[] handCardList;

		public CardGroup[] cardGroupList;

		public int[] discardList;
	}

	[Serializable]
	public class GameSceneStatusPlay
	{
		public int bankUser;

		public int curUser;

		public int magicIndex;

		public int popCard;

		public int lastDiscardUser;

		public int leftcardcnt;

		public GameScenePlayerInfo[] playerInfoList;

		public SC_SUBS_OPERATE_NOTIFY operateInfo;
	}
}
