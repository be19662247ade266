/*
 * Builds a 54-card deck, shuffles it and creates one copy of the mObj template under mRoot per
 * card, named suit_weight and showing that card's sprite. PokerShuffle permutes card indices and
 * Shuffle permutes Card objects. Start displays the order from Shuffle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnityEngine.UI;
public class Deck : MonoBehaviour {
    public GameObject mRoot;
    public GameObject mObj;

    // Use this for initialization
    void Start () {
        int[] cardArray = PokerShuffle(CardConfig.mTotalCardCount);

        List<Card> all_cards = CreateDeck();
        all_cards = Shuffle(all_cards);

       for(int i = 0; i < all_cards.Count; ++i)
        {
            GameObject obj = GameObject.Instantiate(mObj) as GameObject;
            if (obj != null)
            {
                obj.SetActive(true);
                // Each copy is reparented and reset to the parent's origin at unit scale, so all
                // cards stack at one spot.
                obj.transform.parent = mRoot.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                obj.name = all_cards[i].CardSuits + "_" + all_cards[i].CardWeight;
                                
                Image image = obj.GetComponent<Image>();
                if (image != null)
                {
                    image.sprite = CardConfig.GetSprite(all_cards[i].CardSuits, all_cards[i].CardWeight);
                }
            }

        }
	}

    //生成只有牌的序号的数组
    public int[] PokerShuffle(int iPokerCnt)
    {
        // Fills 0..n-1, then runs a Fisher–Yates shuffle. Random.Range's upper bound is exclusive,
        // so each position k swaps with an index from k to n-1, possibly itself.
        int[] pokerArray = new int[iPokerCnt];

        for (int i = 0; i < pokerArray.Length; ++i)
        {
            pokerArray[i] = i;
        }

        //根据Poker的数量进行洗牌
        for (int k = 0; k < pokerArray.Length; ++k)
        {
            //让k号牌和一个其余的随机排名再交换

            int rand = UnityEngine.Random.Range(k, pokerArray.Length);

            int tmp = pokerArray[k];

            pokerArray[k] = pokerArray[rand];

            pokerArray[rand] = tmp;
        }

        //洗牌完毕， 返回当前数组
        return pokerArray;
    }

    private List<Card> ConvertCard(int[] cardArray)
    {
        List<Card> cl = new List<Card>();

        for(int i = 0;i < cardArray.Length; i++)
        {
            // Indices start at 0 while CardConfig codes start at 1, hence the +1.
            Card card = new Card(CardConfig.GetCardWeight(cardArray[i]+1), CardConfig.GetCardSuit(cardArray[i]+1));
            cl.Add(card);
        }
        return cl;
    }
	private List<Card> CreateDeck()
	{
		List<Card> list = new List<Card>();
		for(int i = 0; i < 4; i++)
		{
			for(int j = 0; j < 13; j++)
			{
				// Suit and weight come from casting loop counters to the enums. This depends on
				// the first 13 Weight values and the first 4 Suits values being the ranks and
				// suits.
				Weight weight = (Weight)j;
				Suits suits = (Suits)i;
				Card item = new Card(weight, suits);
				list.Add(item);
			}
		}
		list.Add(new Card(Weight.SJoker, Suits.None));
		list.Add(new Card(Weight.LJoker, Suits.None));
		return list;
	}

	public List<Card> Shuffle(List<Card> cardList)
	{
		List<Card> list = new List<Card>();
		System.Random random = new System.Random();
		List<Card> list2 = new List<Card>();
		foreach(Card current in cardList)
		{
			// Inserting each card at a random position from 0 to the current count gives a random
			// order, and the input list is left unchanged.
			list2.Insert(random.Next(list2.Count + 1), current);
		}
		list.Clear();
		list.AddRange(list2);
		return list;
	}
}
