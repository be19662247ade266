using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener added to an object on demand; fires on every pointer click, interactable or not.
/// </summary>
public class EventTriggerListener : EventTrigger
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null)
		{
			listener = go.AddComponent<EventTriggerListener>();
		}
		return listener;
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}
