/*
 * Declares PlayerInfo as an ActorBase subtype that adds no members.
 */
using UnityEngine;

public class PlayerInfo : ActorBase {

}
