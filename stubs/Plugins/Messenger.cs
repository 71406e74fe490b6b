// Stand-in for the community C# messenger (Messenger<T>, Callback<T>): named events with one
// argument, sent to every listener added under that name.
using System;
using System.Collections.Generic;

public delegate void Callback<T>(T arg1);

public static class Messenger<T>
{
    static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T> handler)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        eventTable[eventType] = Delegate.Combine(d, handler);
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d)) return;
        d = Delegate.Remove(d, handler);
        if (d == null) eventTable.Remove(eventType); else eventTable[eventType] = d;
    }

    public static void Invoke(string eventType, T arg1)
    {
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d)) ((Callback<T>)d)(arg1);
    }
}
