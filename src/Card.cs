/// <summary>
/// Immutable pairing of a weight and a suit. Equals compares both fields, and GetName omits the
/// suit prefix when the suit is None.
/// </summary>
public class Card
{
	public Card(Weight weight, Suits suits)
	{
		CardWeight = weight;
		CardSuits = suits;
	}

	public Weight CardWeight { get; private set;}

	public Suits CardSuits {get; private set;}

	public bool Equals(Card other)
	{
		return CardWeight == other.CardWeight && CardSuits == other.CardSuits;
	}

	public string GetName()
	{
		return CardSuits == Suits.None ? CardWeight.ToString() : (CardSuits.ToString() + CardWeight.ToString());
	}
}
