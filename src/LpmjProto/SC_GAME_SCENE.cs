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

	[Serializable]
	public class SC_GAME_SCENE_BODY
	{
		public SC_GAME_SCENE_BODY()
		{
		}
	}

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
}
