/*
 * Survives scene loads, requests ad caching on each enable, and when told no ads remain, shows a
 * forced-Chartboost interstitial, trying Menu before Game.
 */
using UnityEngine;

public class AdBuddizListener : MonoBehaviour {
	
	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	public void OnEnable() {
		AdBuddizBinding.cacheAds ();
	}

	public void failToLoadAd(string cause) {
		if (cause == "NO_MORE_AVAILABLE_ADS")
		{
			if (AdsManager.instance.HasCacheInterstitial("Menu", true))
				AdsManager.instance.ShowAds("Menu", true);
			else if (AdsManager.instance.HasCacheInterstitial("Game", true))
				AdsManager.instance.ShowAds("Game", true);
		}
	}
}
