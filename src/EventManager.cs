/*
 * Static publish/subscribe hub keyed by string ids, which the shown callers take from EventsID.
 * Subscribe creates the CustomEvent for an id on first use, and Fire invokes its listeners
 * synchronously with the given args. Firing an id nobody has subscribed to does nothing. Listeners
 * stay registered until Unsubscribe is called with the same delegate, which is why components
 * remove theirs in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

public static class EventManager
{
    /// <summary>
    /// Lives for the whole program; entries are never removed, only their listeners.
    /// </summary>
    private static IDictionary<string, CustomEvent> container = new Dictionary<string, CustomEvent>();

    public static void Subscribe(string id, UnityAction<EventArgs> listener)
    {
        if(listener != null)
        {
            CustomEvent customEvent;
            if (!container.TryGetValue(id, out customEvent))
            {
                customEvent = new CustomEvent();
                container.Add(id, customEvent);
            }

            customEvent.AddListener(listener);
        }
        else
        {
            Debug.LogWarning($"The UnityAction you tried to register with id \"{id}\" is null.");
        }
    }

    public static void Unsubscribe(string id, UnityAction<EventArgs> listener)
    {
        CustomEvent customEvent;
        if(container.TryGetValue(id, out customEvent))
        {
            // Removing a delegate that was never added leaves the event unchanged.
            customEvent.RemoveListener(listener);
        }
    }

    public static void Fire(string id, EventArgs args)
    {
        CustomEvent customEvent;
        if (container.TryGetValue(id, out customEvent))
        {
            // args may be null, as with ASK_NEW_PATTERN and SHOW_EYES, so listeners must cope with
            // null.
            customEvent.Invoke(args);
        }
    }
}
