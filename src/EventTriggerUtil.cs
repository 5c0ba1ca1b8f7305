/*
 * Adds and removes listeners on a GameObject's EventTrigger for one event type. Each method works
 * on the first trigger entry whose eventID matches the type. AddListener creates the EventTrigger
 * component and the entry when they are missing. The remove methods do nothing when the component
 * is absent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerUtil
{
    public static void AddListener(GameObject target, EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        var eventTrigger = target.GetComponent<EventTrigger>();
        if (eventTrigger == null)
        {
            eventTrigger = target.AddComponent<EventTrigger>();
        }
        // Only the first matching entry is used; later entries with the same type are left
        // untouched.
        EventTrigger.Entry entry = null;
        foreach (var e in eventTrigger.triggers)
        {
            if (e.eventID == type)
            {
                entry = e;
                break;
            }
        }
        if (entry == null)
        {
            entry = new EventTrigger.Entry();
            entry.eventID = type;
            // A new entry needs its own TriggerEvent before listeners can be added to it.
            entry.callback = new EventTrigger.TriggerEvent();
            eventTrigger.triggers.Add(entry);
        }
        entry.callback.AddListener(action);
    }

    public static void RemoveListener(GameObject target, EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        var eventTrigger = target.GetComponent<EventTrigger>();
        if (eventTrigger != null)
        {
            EventTrigger.Entry entry = null;
            foreach (var e in eventTrigger.triggers)
            {
                if (e.eventID == type)
                {
                    entry = e;
                    break;
                }
            }
            // With no matching entry there is nothing to remove, so the call does nothing.
            if (entry != null)
            {
                entry.callback.RemoveListener(action);
            }
        }
    }

    public static void RemoveAllListeners(GameObject target, EventTriggerType type)
    {
        var eventTrigger = target.GetComponent<EventTrigger>();
        if (eventTrigger != null)
        {
            EventTrigger.Entry entry = null;
            foreach (var e in eventTrigger.triggers)
            {
                if (e.eventID == type)
                {
                    entry = e;
                    break;
                }
            }
            if (entry != null)
            {
                entry.callback.RemoveAllListeners();
            }
            // The matching entry is dropped from the list after it is cleared; when none matched,
            // Remove gets null, returns false and leaves the list unchanged.
            eventTrigger.triggers.Remove(entry);
        }
    }
}
