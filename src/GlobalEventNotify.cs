/*
 * Keeps one handler list per event id, and calls the handlers in the order they subscribed when
 * that event is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global event channel: several handlers per id, removed by delegate equality; handlers may subscribe
/// or unsubscribe while an event is delivered.
/// </summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    private Dictionary<int, List<EventNotify>> mEventDic = new Dictionary<int, List<EventNotify>>();

    public void SubscribeEvent(int iEventID, EventNotify handler)
    {
        List<EventNotify> list;
        if (!mEventDic.TryGetValue(iEventID, out list))
        {
            list = new List<EventNotify>();
            mEventDic[iEventID] = list;
        }
        // A handler added twice is stored twice and called twice per event; each Remove call takes
        // out one copy.
        list.Add(handler);
    }

    public void UnSubscribeEvent(int iEventID, EventNotify handler)
    {
        List<EventNotify> list;
        if (mEventDic.TryGetValue(iEventID, out list))
        {
            list.Remove(handler);
        }
    }

    public void SetEvent(int iEventID, object args)
    {
        List<EventNotify> list;
        if (mEventDic.TryGetValue(iEventID, out list))
        {
            // The snapshot lets handlers change the list during delivery; Contains skips a handler
            // removed earlier in this delivery, while one added during it waits for the next
            // event.
            foreach (EventNotify handler in list.ToArray())
            {
                if (list.Contains(handler))
                {
                    handler(iEventID, args);
                }
            }
        }
    }
}
