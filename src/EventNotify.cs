/*
 * Signature of event handlers: an integer event id plus a boxed argument struct to cast.
 */
using UnityEngine;

public delegate void EventNotify(int iEventID, System.Object args);
