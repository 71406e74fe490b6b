/*
 * Immutable pair of a string type and a Unity Object value, with a delegate type for handlers
 * taking one.
 */
using UnityEngine;

public class EVREBEXEvent
{
    public delegate void EventHandler(EVREBEXEvent e);

    private string _type;
    private Object _value;

    public EVREBEXEvent(string type, Object value)
    {
        _type = type;
        _value = value;
    }

    public string type { get { return _type; } }

    public Object value { get { return _value; } }
}
