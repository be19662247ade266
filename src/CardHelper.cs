/*
 * Scores a set of played cards by its CardsType and sorts card lists into display order.
 */
using System;
using System.Collections.Generic;

public static class CardHelper
{
	/// <summary>
	/// JokerBoom scores int.MaxValue. Triple types score three times the weight of the first three
	/// equal adjacent cards, so w,w,w,x scores 3w, and the triple must sit together. Other types
	/// without a special case sum all weights, which gives 0 when empty.
	/// </summary>
	public static int GetWeight(Card[] cards, CardsType rule)
	{
		int num = 0;
	    if (rule == CardsType.JokerBoom)
	    {
	        num = int.MaxValue;
        }
		else if(rule == CardsType.Boom)
		{
            num = (int)cards[0].CardWeight * (int)cards[1].CardWeight * (int)cards[2].CardWeight * (int)cards[3].CardWeight + 1073741823;
		}
		else if(rule == CardsType.ThreeAndOne || rule == CardsType.ThreeAndTwo)
		{
			for(int i = 0; i < cards.Length; i++)
			{
				if(i < cards.Length - 2 && cards[i].CardWeight == cards[i + 1].CardWeight && cards[i].CardWeight == cards[i + 2].CardWeight)
				{
					num += (int)cards[i].CardWeight;
					num *= 3;
					break;
				}
			}
		}
		else
		{
			for(int j = 0; j < cards.Length; j++)
			{
				num += (int)cards[j].CardWeight;
			}
		}
		return num;
	}

	public static void SortCards(List<Card> cards)
	{
		cards.Sort(delegate(Card a, Card b)
		{
		    // The doubled weight comparison dominates, so cards order by weight descending, then
		    // by suit ascending within equal weights.
		    return -a.CardWeight.CompareTo(b.CardWeight) * 2 + a.CardSuits.CompareTo(b.CardSuits);
		});
	}
}
