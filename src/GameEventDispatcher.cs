/*
 * Keeps a list of OnGameEvent listeners for each event name; addListener ignores a listener
 * already registered under that name. Dispatching by name passes a null sender, while dispatching
 * by sender uses the event's own name. Send iterates over a snapshot and rechecks membership, so a
 * listener removed during dispatch is skipped. A listener added during dispatch first hears the
 * next event.
 */
using System.Collections.Generic;

public static class GameEventDispatcher
{
    static readonly Dictionary<string, List<OnGameEvent>> listeners = new Dictionary<string, List<OnGameEvent>>();

    public static void addListener(string name, OnGameEvent listener)
    {
        List<OnGameEvent> list;
        if (!listeners.TryGetValue(name, out list))
        {
            list = new List<OnGameEvent>();
            listeners[name] = list;
        }
        if (!list.Contains(listener)) list.Add(listener);
    }

    public static void removeListener(string name, OnGameEvent listener)
    {
        List<OnGameEvent> list;
        if (listeners.TryGetValue(name, out list)) list.Remove(listener);
    }

    public static void dispatcherEvent(string name, GameEvent evt)
    {
        Send(name, null, evt);
    }

    public static void dispatcherEvent(object sender, GameEvent evt)
    {
        Send(evt.name, sender, evt);
    }

    static void Send(string name, object sender, GameEvent evt)
    {
        List<OnGameEvent> list;
        if (!listeners.TryGetValue(name, out list)) return;
        foreach (OnGameEvent listener in list.ToArray())
        {
            if (list.Contains(listener)) listener(sender, evt);
        }
    }
}
