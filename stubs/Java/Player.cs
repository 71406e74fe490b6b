// Stand-in for the Java side of the Unity player and the Java types the plug-in calls pass:
// com.unity3d.player.UnityPlayer, android.os.Bundle and java.lang.String.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly object currentActivity = new object();

        /// <summary>Delivers a plug-in's answer on the main loop: finds the object by name and
        /// sends it the message, as the Unity player does.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            Engine.Post(() =>
            {
                GameObject go = GameObject.Find(gameObjectName);
                if (go) go.SendMessage(methodName, message);
                else Debug.LogWarning("UnitySendMessage: no object " + gameObjectName + " for " + methodName + "(" + message + ")");
            });
        }
    }
}

namespace android.os
{
    public class Bundle
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void putString(object key, object value) { values[key.ToString()] = value == null ? null : value.ToString(); }
        public string getString(string key) { string v; return values.TryGetValue(key, out v) ? v : null; }
        public ICollection<string> keySet() { return values.Keys; }
    }
}

namespace java.lang
{
    public class String
    {
        readonly string value;
        public String(object value) { this.value = value == null ? null : value.ToString(); }
        public override string ToString() { return value; }
    }
}
