/*
 * Poker13z send-card shapes. The body carries a result flag, a chairId, a cardData int array and a
 * filterCardList. Each FilterCardMsg groups CardUnit entries under one int type, and each CardUnit
 * is itself an int array. PrivateRule is declared in the same file.
 */
using System;

namespace Poker13zProto
{
	[Serializable]
	public class PrivateRule
	{
		public bool bIsMingPai;

		public bool bHasHorse;

		public int horseCardId;

		public PrivateRule()
		{
		}
	}

	[Serializable]
	public class CardUnit
	{
		public int[] list;

		public CardUnit()
		{
		}
	}

	[Serializable]
	public class FilterCardMsg
	{
		public int type;

		public CardUnit[] cardList;

		public FilterCardMsg()
		{
		}
	}

	[Serializable]
	public class SC_CMD_SENDCARD
	{
		public int cmd;

		public SC_CMD_SENDCARD_body body;

		public SC_CMD_SENDCARD()
		{
		}
	}

	[Serializable]
	public class SC_CMD_SENDCARD_body
	{
		public bool result;

		public int chairId;

		public string id;

		public int[] cardData;

		public FilterCardMsg[] filterCardList;
	}
}
