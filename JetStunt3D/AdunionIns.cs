/*
 * A lazily created singleton that calls the static methods of a Java ad class through Unity's
 * Android bridge. InitAdunionInsCs must run first, because it stores the class handle that every
 * Show, Close and Destroy call uses. On any platform other than Android, each method returns at
 * once.
 */
using UnityEngine;


public class AdunionIns
{
	private AndroidJavaClass mAdUnionCls;
	private static AdunionIns mInstrance = null;
	public static AdunionIns Instance
	{
		get
		{
			if (mInstrance == null)
			{
				mInstrance = new AdunionIns();
			}
			return mInstrance;
		}
	}

	public void InitAdunionInsCs()
	{
		if (Application.platform != RuntimePlatform.Android)
		{				
			return;
		}
			
		Debug.Log("Initialising Ad Union SDK");
		mAdUnionCls = new AndroidJavaClass("com.letang.adunion.JoyAd4Unity");
		// The UnityPlayer and activity handles are disposed after the init call, and only
		// mAdUnionCls is kept.
		using (AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mAdUnionCls.CallStatic ("InitAdunionUnity", activity);
			}
		}
		if(mAdUnionCls == null)
		{
			Debug.Log("Error initialising Ads SDK");
		}
		else
		{
			Debug.Log("AdUnion Initialised");
		} 
	} 
	
	public void ShowFullScreenAdCs(string adpoint)
	{
		if (Application.platform != RuntimePlatform.Android)
		{				
			return;
		}
		Debug.Log("Showing ads from Ads Union");
		// The ad point string is passed through unchanged, for example "gamepause". If
		// InitAdunionInsCs never ran on Android, mAdUnionCls is null here.
		mAdUnionCls.CallStatic("ShowAd", adpoint); 
	}	

	public void ShowBannerAdCs(int position)
	{
		if (Application.platform != RuntimePlatform.Android)
		{				
			return;
		}
		// Only banners check the player's hide-ads setting, and full-screen ads are shown
		// regardless of it.
		if (PlayerProfile.HideAds)
		{
			return;
		}
		Debug.Log("Showing Banner ads from Ads Union");
		mAdUnionCls.CallStatic("ShowBannerAd", position); 
	}	

	public void CloseBannerAdCs()
	{
		if (Application.platform != RuntimePlatform.Android)
		{				
			return;
		}
		mAdUnionCls.CallStatic("CloseBannerAd"); 
	}

	public void DestroyAdsCs()
	{
		if (Application.platform != RuntimePlatform.Android)
		{				
			return;
		}
		mAdUnionCls.CallStatic("DestroyAds"); 
	}
}
