/// <summary>
/// Holds one card's suit and number, defaulting to BLACK and CARD_A.
/// </summary>
public class PokerCard
{
    public enPokerCard mPokerCard = enPokerCard.BLACK;

    public enPokerCard_Num mPokerCard_Num = enPokerCard_Num.CARD_A;
}
