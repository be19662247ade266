/*
 * Maps numeric card codes 1 to 54 to suits and weights, maps weights back to numbers, and loads a
 * card's sprite from Resources. The sprite path is built from that number and the suit. Codes run
 * in blocks of mDiv per suit, and the last two codes are the suitless cards.
 */
using UnityEngine;
public static class CardConfig
{
	public static int mTotalCardCount = 54;

	public static int mDiv = 13;

	/// <summary>
	/// Codes 1–13 give Spade, 14–26 Heart, 27–39 Diamond and 40–52 Club. Codes 53 and 54, and any
	/// code outside 1–54, give None.
	/// </summary>
	public static Suits GetCardSuit(int iValueCode)
	{
		Suits suitType = Suits.None;
		if(iValueCode >= mDiv * 3 + 1 && iValueCode <= mDiv * 4)
		{
			suitType = Suits.Club;
		}
		else if(iValueCode >= mDiv * 2 + 1 && iValueCode <= mDiv * 3)
		{
			suitType = Suits.Diamond;
		}
		else if(iValueCode >= mDiv + 1 && iValueCode <= mDiv * 2)
		{
			suitType = Suits.Heart;
		}
		else if(iValueCode >= 1 && iValueCode <= mDiv)
		{
			suitType = Suits.Spade;
		}
		else if(iValueCode >= mTotalCardCount - 1 && iValueCode <= mTotalCardCount)
		{
			suitType = Suits.None;
		}
		return suitType;
	}

	public static Weight GetCardWeight(int iValueCode)
	{
		Weight weight = Weight.One;
		int num = 0;
		// Codes 53 and above are used as they are. Other codes take code mod 13, with 0 read as
		// 13, so 27 gives 1 (One) and 26 gives 13 (King). Code 0 also gives King, and codes above
		// 54 fall to the default One.
		if(iValueCode >= mTotalCardCount - 1)
		{
			num = iValueCode;
		}
		else
		{
			num = iValueCode % mDiv;
			if(num == 0)
			{
				num = mDiv;
			}
		}
		switch(num)
		{
		case 1:
			weight = Weight.One;
			break;
		case 2:
			weight = Weight.Two;
			break;
		case 3:
			weight = Weight.Three;
			break;
		case 4:
			weight = Weight.Four;
			break;
		case 5:
			weight = Weight.Five;
			break;
		case 6:
			weight = Weight.Six;
			break;
		case 7:
			weight = Weight.Seven;
			break;
		case 8:
			weight = Weight.Eight;
			break;
		case 9:
			weight = Weight.Nine;
			break;
		case 10:
			weight = Weight.Ten;
			break;
		case 11:
			weight = Weight.Jack;
			break;
		case 12:
			weight = Weight.Queen;
			break;
		case 13:
			weight = Weight.King;
			break;
		case 53:
			weight = Weight.LJoker;
			break;
		case 54:
			weight = Weight.SJoker;
			break;
		default:
			break;
		}
		return weight;
	}

	/// <summary>
	/// Reverses the GetCardWeight switch: One to King give 1 to 13, LJoker gives 53, SJoker gives
	/// 54, and anything else gives 0.
	/// </summary>
	public static int GetWightNum(Weight weight)
	{
		int num = 0;
		switch(weight)
		{
		case Weight.One:
			num = 1;
			break;
		case Weight.Two:
			num = 2;
			break;
		case Weight.Three:
			num = 3;
			break;
		case Weight.Four:
			num = 4;
			break;
		case Weight.Five:
			num = 5;
			break;
		case Weight.Six:
			num = 6;
			break;
		case Weight.Seven:
			num = 7;
			break;
		case Weight.Eight:
			num = 8;
			break;
		case Weight.Nine:
			num = 9;
			break;
		case Weight.Ten:
			num = 10;
			break;
		case Weight.Jack:
			num = 11;
			break;
		case Weight.Queen:
			num = 12;
			break;
		case Weight.King:
			num = 13;
			break;
		case Weight.LJoker:
			num = 53;
			break;
		case Weight.SJoker:
			num = 54;
			break;
		default:
			break;
		}
		return num;
	}

	public static Sprite GetSprite(Suits suit, Weight weight)
	{
		Sprite sprite = null;
		int wightNum = CardConfig.GetWightNum(weight);
		string path = string.Empty;
		switch(suit)
		{
		case Suits.Club:
			path = "TeenPatti/" + wightNum.ToString() + "_blossom";
			break;
		case Suits.Diamond:
			path = "TeenPatti/" + wightNum.ToString() + "_square";
			break;
		case Suits.Heart:
			path = "TeenPatti/" + wightNum.ToString() + "_red";
			break;
		case Suits.Spade:
			path = "TeenPatti/" + wightNum.ToString() + "_black";
			break;
		case Suits.None:
			// With no suit, the weight number alone picks the sprite, and any other number leaves
			// the path empty.
			if(wightNum == CardConfig.mTotalCardCount - 1)
			{
				path = "TeenPatti/joker_s";
			}
			else if(wightNum == CardConfig.mTotalCardCount)
			{
				path = "TeenPatti/joker_b";
			}
			break;
		default:
			break;
		}
		// Gives null when nothing at the path loads as a Sprite.
		return (Resources.Load(path, typeof(Sprite)) as Sprite);
	}
}
