/*
 * Static helpers that turn integer card codes into suit and rank, build codes back from them, load
 * card and hand-type sprites from Resources, and order arrays of codes. A code is a suit base of
 * 100, 200, 300 or 400 plus the rank. GetPokerNum depends on GetPokerSuitDiv, which depends on
 * GetPokerSuit, so all three must agree on the same bases. Both sort methods reorder the passed
 * array in place and return a new list holding it in descending order.
 */
using UnityEngine;
using System.Collections.Generic;

public class PokerCardConfig
{
    public static enPokerCard GetPokerSuit(int iServerCode)
    {
        // BLACK is the default: codes above 400, codes of 100 or below, and exact multiples 200
        // and 300 all match no other branch and end up BLACK. For example, 314 gives RED.
        enPokerCard pokerCard = enPokerCard.BLACK;
        if (iServerCode > 400)
        {
            pokerCard = enPokerCard.BLACK;
        }
        else if (iServerCode > 300 && iServerCode < 400)
        {
            pokerCard = enPokerCard.RED;
        }
        else if (iServerCode > 200 && iServerCode < 300)
        {
            pokerCard = enPokerCard.BLOSSOM;
        }
        else if (iServerCode > 100 && iServerCode < 200)
        {
            pokerCard = enPokerCard.SQUARE;
        }

        return pokerCard;
    }

    private static int GetPokerSuitDiv(int iServerCode)
    {
        // Returns the base of the code's suit, so that the modulo in GetPokerNum leaves the rank.
        // GetPokerSuit only yields one of the four cases, so one of them always sets the value.
        int iDiv = 400;

        switch (GetPokerSuit(iServerCode))
        {
            case enPokerCard.BLACK:
                {
                    iDiv = 400;
                }
                break;
            case enPokerCard.RED:
                {
                    iDiv = 300;
                }
                break;
            case enPokerCard.BLOSSOM:
                {
                    iDiv = 200;
                }
                break;
            case enPokerCard.SQUARE:
                {
                    iDiv = 100;
                }
                break;
        }

        return iDiv;
    }

    public static enPokerCard_Num GetPokerNum(int iServerCode)
    {
        int div = GetPokerSuitDiv(iServerCode);
        // For example, 314 is RED with base 300, so 314 % 300 = 14, the ace code, which becomes 1;
        // 205 gives 5.
        int iVal = iServerCode % div;
        // A牌需要特殊处理
        if (iVal == 14)
        {
            iVal = 1;
        }

        return (enPokerCard_Num)iVal;
    }

    /// <summary>
    /// Inverse of the rank mapping (an ace is coded 14, as dealt); returns -1 only when the suit
    /// matches none of the four branches.
    /// </summary>
    public static int GetPokerServerData(enPokerCard pokerCard, enPokerCard_Num num)
    {
        // A RED ace becomes 300 + 14 = 314, and a RED five becomes 305.
        if (num == enPokerCard_Num.CARD_A)
        {
            num = (enPokerCard_Num)14;
        }
        if (pokerCard == enPokerCard.BLACK)
        {
            return 400 + (int)num;
        }
        else if (pokerCard == enPokerCard.RED)
        {
            return 300 + (int)num;
        }
        else if (pokerCard == enPokerCard.BLOSSOM)
        {
            return 200 + (int)num;
        }
        else if (pokerCard == enPokerCard.SQUARE)
        {
            return 100 + (int)num;
        }

        return -1;
    }

    public static Sprite GetDefaultSprite()
    {
        // Resources.Load returns null for a missing asset, and the as cast gives null for a
        // non-sprite, so callers must check the result.
        Sprite r = (Resources.Load("Poker13Card/card_back", typeof(Sprite)) as Sprite);
        return r;
    }

    public static Sprite GetSprite(enPokerCard pokerCard, enPokerCard_Num num)
    {
        Sprite r = null;

        // The path is the folder, the rank's integer value and the suit name, so RED with rank 5
        // loads "Poker13Card/5_red".
        int iNum = (int)num;

        string strRes = string.Empty;
        switch (pokerCard)
        {
            case enPokerCard.BLACK:
                {
                    strRes = "Poker13Card/" + iNum + "_black";
                }
                break;
            case enPokerCard.RED:
                {
                    strRes = "Poker13Card/" + iNum + "_red";
                }
                break;
            case enPokerCard.BLOSSOM:
                {
                    strRes = "Poker13Card/" + iNum + "_blossom";
                }
                break;
            case enPokerCard.SQUARE:
                {
                    strRes = "Poker13Card/" + iNum + "_square";
                }
                break;
        }

		r = (Resources.Load(strRes, typeof(Sprite)) as Sprite);

        return r;
    }

    /// <summary>  
    /// 希尔排序 
    /// </summary>  
    /// <param name="list">待排序列</param>  
    public static List<int> ShellSort(int[] list)
    {
        // 利用网上流传的较好序列，公式为((3^k - 1) / 2)  
        int h = 1;
        // The gap grows through 1, 4, 13, 40 while it stays no more than a ninth of the length.
        // Length 8 keeps h = 1, which is a plain insertion sort, and length 13 stops at h = 4.
        while (h <= list.Length / 9)
        {
            h = 3 * h + 1;
        }

        // 排序  
        while (h > 0)
        {
            // 循环切换不同的待排序列  
            for (int i = h + 1; i <= list.Length; i += h)
            {
                // Positions here are 1-based, so list[i - 1] is the element being inserted and
                // list[j - h - 1] is the one h slots before it. The last pass, with h = 1, visits
                // every position, and that pass alone leaves the array ascending.
                int temp = list[i - 1];
                int j = i;

                // 希尔插入排序  
                while (j > h && list[j - h - 1] > temp)
                {
                    list[j - 1] = list[j - h - 1];
                    j -= h;
                }

                list[j - 1] = temp;
            }

            // Integer division walks the gap back down, for example 13, 4, 1, and then 0 ends the
            // loop.
            h = h / 3;
        }

        // Copying the ascending array from its end gives descending order, so {305, 110, 412}
        // returns [412, 305, 110].
        List<int> listRet = new List<int>();
        for (int i = list.Length - 1; i >= 0; i--)
        {
            listRet.Add(list[i]);
        }

        return listRet;
    }

    public static List<int> ValueSort(int[] list)
    {
        // 冒泡排序
        for (int i = 0; i < list.Length; i++)
        {
            bool isSorted = false;
            for (int j = list.Length - 2; j >= i; j--)
            {
                // Sorts by rank (code % 100) and then by the full code, so suits break ties. From
                // {305, 214, 405}, 305 comes before 405 (both rank 5) and 214, with rank 14, comes
                // last.
                if ((list[j + 1] % 100 < list[j] % 100) || ((list[j + 1] % 100 == list[j] % 100) && (list[j + 1] < list[j])))
                {
                    int temp = list[j + 1];
                    list[j + 1] = list[j];
                    list[j] = temp;
                    isSorted = true;
                }
            }
            //第n趟没有进行交换数据，说明已排好序，直接退出循环
            if (!isSorted)
            {
                break;
            }
        }

        // The reversal gives descending rank, with the higher suit code first among equal ranks,
        // so {305, 214, 405} returns [214, 405, 305].
        List<int> listRet = new List<int>();
        for (int i = list.Length - 1; i >= 0; i--)
        {
            listRet.Add(list[i]);
        }

        return listRet;
    }

    public static Sprite GetPoker13CardType(Poker13zProto.enCardType cardType)
    {
        string strRes = "Poker13Card/Type/";
        string strFile = string.Empty;

        // Nine hand types each map to one sprite under Poker13Card/Type/, and any other type
        // matches no case.
        switch (cardType)
        {
            case Poker13zProto.enCardType.CT_SINGLE:
                {
                    strFile = "wulong2";
                }break;
                case Poker13zProto.enCardType.CT_1DOUBLE:
                {
                    strFile = "duizi2";
                }break;
                case Poker13zProto.enCardType.CT_2DOUBLE:
                {
                    strFile = "liangdui2";
                }break;
                case Poker13zProto.enCardType.CT_3T:
                {
                    strFile = "santiao2";
                }break;
                case Poker13zProto.enCardType.CT_5STRAIGHT:
                {
                    strFile = "shunzi2";
                }break;
                case Poker13zProto.enCardType.CT_5FLUSH:
                {
                    strFile = "tonghua2";
                }break;
                case Poker13zProto.enCardType.CT_3T_1DOUBLE:
                {
                    strFile = "hulu2";
                }break;
                case Poker13zProto.enCardType.CT_4T_SINGLE:
                {
                    strFile = "zhadan2";
                }break;
                case Poker13zProto.enCardType.CT_5STRAIGHT_FLUSH:
                {
                    strFile = "tonghuashun2";
                }break;
        }


        Sprite r = (Resources.Load(strRes + strFile, typeof(Sprite)) as Sprite);

        return r;
    }
}
