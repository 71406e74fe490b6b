// Stand-in for the game's Java push plug-in (com.TorroFen.GCM.GCMPlugin): no push service is
// reached. Registering makes a device token (the same for the whole run) and answers PR_PushManager.
using System;
using UnityEngine;
using com.unity3d.player;

namespace com.TorroFen.GCM
{
    public class GCMPlugin
    {
        const string Receiver = "PR_PushManager";
        static readonly GCMPlugin the = new GCMPlugin();
        public static readonly string DeviceToken = "gcm-" + Guid.NewGuid().ToString("N");

        public string AppTitle;

        public static GCMPlugin instance() { return the; }

        public void SetAppTitle(string appTitle) { AppTitle = appTitle; }

        public void GCMRegister(string senderId)
        {
            Debug.Log("GCM: register with sender " + senderId);
            UnityPlayer.UnitySendMessage(Receiver, "DeviceRegistered", DeviceToken);
        }

        public void GCMUnRegister()
        {
            Debug.Log("GCM: unregister");
            UnityPlayer.UnitySendMessage(Receiver, "DeviceUnRegistered", DeviceToken);
        }
    }
}
