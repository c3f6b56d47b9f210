using System;
using System.Collections.Generic;

/// <summary>
/// Event bus keyed by the event's name (MainEType.X.ToString()). An event keeps every listener added
/// to it until it is removed; a broadcast with no listener does nothing. A broadcast calls the
/// listeners present when it starts, so a listener may add or remove listeners or broadcast again.
/// </summary>
public static class Messager
{
    private static readonly Dictionary<string, List<Delegate>> _events = new Dictionary<string, List<Delegate>>();

    private static void add(string eventType, Delegate handler)
    {
        List<Delegate> list;
        if (!_events.TryGetValue(eventType, out list))
        {
            list = new List<Delegate>();
            _events.Add(eventType, list);
        }
        list.Add(handler);
    }

    private static Delegate[] listeners(string eventType)
    {
        List<Delegate> list;
        return _events.TryGetValue(eventType, out list) ? list.ToArray() : new Delegate[0];
    }

    public static void AddListener(string eventType, Callback handler)
    {
        add(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        add(eventType, handler);
    }

    public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
    {
        add(eventType, handler);
    }

    public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        add(eventType, handler);
    }

    public static void RemoveListener<T>(string eventType, Callback<T> handler)
    {
        List<Delegate> list;
        if (_events.TryGetValue(eventType, out list))
        {
            list.Remove(handler);
        }
    }

    public static void Broadcast(string eventType)
    {
        foreach (Delegate d in listeners(eventType))
        {
            ((Callback)d)();
        }
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        foreach (Delegate d in listeners(eventType))
        {
            ((Callback<T>)d)(arg1);
        }
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        foreach (Delegate d in listeners(eventType))
        {
            ((Callback<T, U>)d)(arg1, arg2);
        }
    }

    public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        foreach (Delegate d in listeners(eventType))
        {
            ((Callback<T, U, V>)d)(arg1, arg2, arg3);
        }
    }
}
