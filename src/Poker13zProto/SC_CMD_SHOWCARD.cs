/*
 * Poker13z shapes built around three card lists, firstList, middleList and lastList, which recur
 * across the show-card, match-cards, one-key, check and compare messages. CS_ types carry cmd and,
 * where needed, a body of those lists. SC_ bodies return the lists directly, PlayerDaoList entries
 * per chair, or DaoRes results. The notice and check bodies reuse FilterCardMsg from the send-card
 * file.
 */
using System;

namespace Poker13zProto
{
	[Serializable]
	public class CS_CMD_SHOWCARD_body
	{
		public int[] firstList;

		public int[] middleList;

		public int[] lastList;

		public int showType;

		public CS_CMD_SHOWCARD_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_SHOWCARD
	{
		public int cmd;

		public CS_CMD_SHOWCARD_body body;

		public CS_CMD_SHOWCARD()
		{
		}
	}

	/// <summary>
	/// Ties the three lists to a chairId; the show-card SC_ body uses this type for selfDao and for
	/// each entry of MinPaiList.
	/// </summary>
	[Serializable]
	public class PlayerDaoList
	{
		public int chairId;

		public int[] firstList;

		public int[] middleList;

		public int[] lastList;

		public PlayerDaoList()
		{
		}
	}

	[Serializable]
	public class SC_CMD_SHOWCARD_body
	{
		public int iCharId;

		public bool result;

		public int showType;

		public PlayerDaoList[] MinPaiList;

		public PlayerDaoList selfDao;

		public SC_CMD_SHOWCARD_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_SHOWCARD
	{
		public int cmd;

		public SC_CMD_SHOWCARD_body body;

		public SC_CMD_SHOWCARD()
		{
		}
	}

	/// <summary>
	/// Holds the cards of one list with its iScore and cardType; PlayerCompareRes keeps an array of
	/// these in resList.
	/// </summary>
	[Serializable]
	public class DaoRes
	{
		public int[] cardList;

		public int iScore;

		public int cardType;

		public DaoRes()
		{
		}
	}

	[Serializable]
	public class SC_CMD_COMPARE_body
	{
		public PlayerCompareRes[] compareSeq;

		public SC_CMD_COMPARE_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_COMPARE
	{
		public int cmd;

		public SC_CMD_COMPARE_body body;

		public SC_CMD_COMPARE()
		{
		}
	}

	[Serializable]
	public class SC_CMD_MATCH_CARDS_body
	{
		public int[] firstList;

		public int[] middleList;

		public int[] lastList;

		public SC_CMD_MATCH_CARDS_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_MATCH_CARDS
	{
		public int cmd;

		public SC_CMD_MATCH_CARDS_body body;

		public SC_CMD_MATCH_CARDS()
		{
		}
	}

	[Serializable]
	public class CS_CMD_ONE_KEY_BAIPAI
	{
		public int cmd;

		public CS_CMD_ONE_KEY_BAIPAI()
		{
		}
	}

	[Serializable]
	public class SC_CMD_ONE_KEY_BAIPAI_body
	{
		public int[] firstList;

		public int[] middleList;

		public int[] lastList;

		public SC_CMD_ONE_KEY_BAIPAI_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_ONE_KEY_BAIPAI
	{
		public int cmd;

		public SC_CMD_ONE_KEY_BAIPAI_body body;

		public SC_CMD_ONE_KEY_BAIPAI()
		{
		}
	}

	/// <summary>
	/// curDao is an int sent alongside the three lists; the check SC_ body returns a curDao too,
	/// together with bIsDaoShui and filterCardList.
	/// </summary>
	[Serializable]
	public class CS_CMD_CHECK_BAIPAI_body
	{
		public int[] firstList;

		public int[] middleList;

		public int[] lastList;

		public int curDao;

		public CS_CMD_CHECK_BAIPAI_body()
		{
		}
	}

	[Serializable]
	public class CS_CMD_CHECK_BAIPAI
	{
		public int cmd;

		public CS_CMD_CHECK_BAIPAI_body body;

		public CS_CMD_CHECK_BAIPAI()
		{
		}
	}

	[Serializable]
	public class SC_CMD_CHECK_BAIPAI
	{
		public int cmd;

		public SC_CMD_CHECK_BAIPAI_body body;

		public SC_CMD_CHECK_BAIPAI()
		{
		}
	}

	[Serializable]
	public class CS_CMD_QUERY_NOTICE
	{
		public int cmd;

		public CS_CMD_QUERY_NOTICE()
		{
		}
	}

	[Serializable]
	public class SC_CMD_QUERY_NOTICE_body
	{
		public FilterCardMsg[] filterCardList;

		public SC_CMD_QUERY_NOTICE_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_QUERY_NOTICE
	{
		public int cmd;

		public SC_CMD_QUERY_NOTICE_body body;

		public SC_CMD_QUERY_NOTICE()
		{
		}
	}

	/// <summary>
	/// Carries a chairId, resList, iTotalScore, a daqiangList int array and two flags; compareSeq
	/// in SC_CMD_COMPARE_body is an array of these.
	/// </summary>
	[Serializable]
	public class PlayerCompareRes
	{
		public int chairId;

		public DaoRes[] resList;

		public int iTotalScore;

		public int[] daqiangList;

		public bool hongbolang;

		public bool bIsMinPai;
	}

	[Serializable]
	public class SC_CMD_CHECK_BAIPAI_body
	{
		public bool bIsDaoShui;

		public int curDao;

		public FilterCardMsg[] filterCardList;
	}
}
