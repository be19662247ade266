/// <summary>
/// Card ranks by their number; an ace is 1 here and 14 in a dealt card's code.
/// </summary>
public enum enPokerCard_Num
{
    CARD_A = 1,
}
