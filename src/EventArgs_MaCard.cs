/*
 * Wraps a single PokerCard in a struct usable as an event argument.
 */
using UnityEngine;

public struct EventArgs_MaCard
{
    public PokerCard mPokerCard;
}
