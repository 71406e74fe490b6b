// Stand-in for the ad union's Java bridge (com.letang.adunion.JoyAd4Unity): no ad network is
// reached. Each call prints what was asked and records it in Shown, so a run or a test can see it.
using System.Collections.Generic;
using UnityEngine;

namespace com.letang.adunion
{
    public static class JoyAd4Unity
    {
        public static readonly List<string> Shown = new List<string>();

        static void Record(string what) { Shown.Add(what); Debug.Log("AdUnion: " + what); }

        public static void InitAdunionUnity(object activity) { Debug.Log("AdUnion: init"); }
        public static void ShowAd(string adpoint) { Record("show ad " + adpoint); }
        public static void ShowBannerAd(int position) { Record("show banner " + position); }
        public static void CloseBannerAd() { Record("close banner"); }
        public static void DestroyAds() { Record("destroy ads"); }
    }
}
