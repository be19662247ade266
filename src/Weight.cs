/// <summary>
/// Card ranks: (Weight)0..12 are One to King, then the two jokers.
/// </summary>
public enum Weight
{
	One,
	Two,
	Three,
	Four,
	Five,
	Six,
	Seven,
	Eight,
	Nine,
	Ten,
	Jack,
	Queen,
	King,
	SJoker,
	LJoker
}
