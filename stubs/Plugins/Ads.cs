// Stand-ins for the ad and reward plug-ins (Chartboost, AdBuddiz, Kiip): no ad network is reached.
// Each prints what it was asked to show and records it, so a run or a test can see it.
using System.Collections.Generic;
using UnityEngine;

public static class ChartBoostAndroid
{
    static readonly HashSet<string> cached = new HashSet<string>();
    public static readonly List<string> Shown = new List<string>();

    public static void init(string appId, string appSignature) { Debug.Log("Chartboost: init " + appId); }
    public static void cacheInterstitial(string location) { cached.Add(location ?? "Default"); Debug.Log("Chartboost: cache interstitial " + location); }
    public static bool hasCachedInterstitial(string location) { return cached.Contains(location ?? "Default"); }
    public static void showInterstitial(string location)
    {
        Shown.Add("interstitial " + location);
        Debug.Log("Chartboost: show interstitial " + location);
    }
    public static void showMoreApps() { Shown.Add("more apps"); Debug.Log("Chartboost: show more apps"); }
}

public static class AdBuddizBinding
{
    public static readonly List<string> Shown = new List<string>();
    public static void cacheAds() { Debug.Log("AdBuddiz: cache ads"); }
    public static void showAd() { Shown.Add("ad"); Debug.Log("AdBuddiz: show ad"); }
}

public static class Kiip
{
    public static readonly List<string> Moments = new List<string>();
    public static void saveMoment(string momentId)
    {
        Moments.Add(momentId);
        Debug.Log("Kiip: moment saved " + momentId);
    }
}
