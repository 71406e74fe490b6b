/*
 * Sends every ad request to one of three networks chosen by global flags: AdUnion first, otherwise
 * AdBuddiz or Chartboost for full-screen ads. One instance is found lazily in the scene and
 * forgotten on quit. Every public entry except ShowMoreApps returns early when the player has
 * hidden ads or owns the paid build, so callers need no checks of their own.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour 
{
	private static AdsManager s_Instance = null;	
	
	/// <summary>
	/// Searches the scene only on first access and caches the result; if none exists it logs and
	/// returns null, so the caller's next member access will throw.
	/// </summary>
	public static AdsManager instance
	{
		get
		{
			if(s_Instance == null) 
			{  
			    s_Instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
			    if (s_Instance == null) 
				{
					Debug.Log("Could not locate an AdsManager object. \n You have to have exactly one AdsManager in the scene.");
			    }
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	
	private bool		bAmazonAppStore         = false;
    string CBiOSAppID		    			    = "YOUR_CHARTBOOST_IOS_APP_ID";
    string CBiOSAppSecret      			        = "YOUR_CHARTBOOST_IOS_APP_SECRET";
	
    string CBAndroidAppID		                = "YOUR_CHARTBOOST_ANDROID_APP_ID";
    string CBAndroidAppSecret      				= "YOUR_CHARTBOOST_ANDROID_APP_SECRET";

    string CBAmazonAppID		    			= "YOUR_CHARTBOOST_AMAZON_APP_ID";
    string CBAmazonAppSecret      				= "YOUR_CHARTBOOST_AMAZON_APP_SECRET";
	
	string InnerActiveAppID						= "YOUR_INNERACTIVE_APP_ID";
	
	public bool bAdBuddiz
	{

		get;
		set;
	}
	
	 public void InitialiseAds()
	{		
		
		
		if (PlayerProfile.HideAds || GlobalVariables.bPaid)
			return;
		
		// AdUnion takes precedence; otherwise Chartboost starts with the Amazon or Android keys
		// depending on the store flag.
		if (GlobalVariables.bAdUnionOn)
			AdunionIns.Instance.InitAdunionInsCs();
		else if (GlobalVariables.bAmazonStore) 
			ChartBoostAndroid.init(CBAmazonAppID, CBAmazonAppSecret);
		else
			ChartBoostAndroid.init(CBAndroidAppID, CBAndroidAppSecret);
		
	} 
	 
	public void ShowBannerAds(int pos
	)
	{
		
		if (PlayerProfile.HideAds || GlobalVariables.bPaid)
			return;
		Debug.Log("Trying to show banner ads");
		
		// Only AdUnion shows banners, and pos is passed straight through to it; with AdUnion off
		// this call only logs.
		if (GlobalVariables.bAdUnionOn)
		{
			AdunionIns.Instance.ShowBannerAdCs(pos);
		}
	}
	
	public void HideBannerAds()
	{
		if (PlayerProfile.HideAds || GlobalVariables.bPaid)
			return;
		
		// Closing is skipped unless banners are enabled globally, even when AdUnion is on.
		if (GlobalVariables.bBannerAds) 
		{
			if (GlobalVariables.bAdUnionOn)
				AdunionIns.Instance.CloseBannerAdCs();
			
		}
	}

	public void ShowAds(string type = "default", bool  ForceChartBoost = false) 
    {

		if (PlayerProfile.HideAds || GlobalVariables.bPaid)
			return;
		
		if (GlobalVariables.bAdUnionOn)
		{
			Debug.LogWarning("Showing Ads for AdUnion");
			AdunionIns.Instance.ShowFullScreenAdCs(type);
		}
		else 
		{
			// ForceChartBoost bypasses AdBuddiz, as the listener does once AdBuddiz reports it has
			// run out.
			if (GlobalVariables.bAdBuddiz && !ForceChartBoost)
				AdBuddizBinding.showAd();
			else
			{
				Debug.LogWarning("Showing Chartboost Ads");
		    	ChartBoostAndroid.showInterstitial(type);
			}
		}
    }
    
	public void ShowMoreApps()
	{
		ChartBoostAndroid.showMoreApps();
	}
	
	
    public void CacheInterstitial(string type = "default")
    {   
		if (PlayerProfile.HideAds || GlobalVariables.bPaid)
			return;
		
		if (!GlobalVariables.bAdUnionOn) 
	    	ChartBoostAndroid.cacheInterstitial(type);
    }

    /// <summary>
    /// Returns true whenever no Chartboost check applies (ads hidden, paid, AdUnion on, or AdBuddiz
    /// active and not forced), so a caller gating ShowAds on it just calls through and ShowAds
    /// routes or returns itself.
    /// </summary>
    public bool HasCacheInterstitial(string type = "default", bool ForceChartBoost = false)
    {    
		if (PlayerProfile.HideAds || GlobalVariables.bPaid)
			return true;
		
		if (GlobalVariables.bAdUnionOn)
			return true;
		
		if (GlobalVariables.bAdBuddiz && !ForceChartBoost)
			return true;
		else
			return ChartBoostAndroid.hasCachedInterstitial(type);
    }
    
}
