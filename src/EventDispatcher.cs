/*
 * Keeps one shared instance, created on first use, with a list of handlers for each event name,
 * and calls those handlers in the order they were added. A handler added twice runs twice, and
 * each remove call takes out one occurrence. Removing or invoking under a name that has no list
 * does nothing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Plain singleton that calls every listener added under an event name.
/// </summary>
public class EventDispatcher
{
    private static EventDispatcher instance;

    private Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

    private EventDispatcher() { }

    public static EventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventDispatcher();
            }
            return instance;
        }
    }

    public void AddEventListener(string eventName, Action<object> handler)
    {
        if (!listeners.ContainsKey(eventName))
        {
            listeners.Add(eventName, new List<Action<object>>());
        }
        listeners[eventName].Add(handler);
    }

    public void RemoveEventListener(string eventName, Action<object> handler)
    {
        if (listeners.ContainsKey(eventName))
        {
            listeners[eventName].Remove(handler);
        }
    }

    public void InvokeEvent(string eventName, object arg = null)
    {
        if (listeners.ContainsKey(eventName))
        {
            // A copy, so a listener may remove itself while the event runs.
            foreach (var handler in listeners[eventName].ToArray())
            {
                // Handlers added during this call wait for the next invoke, because the array was
                // copied first. An exception from one handler stops the ones after it.
                handler(arg);
            }
        }
    }
}
