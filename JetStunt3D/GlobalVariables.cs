/*
 * Holds game state as static fields shared across scenes: build and ad flags, the reference screen
 * size, the UI transition time, pause and popup flags, and the current level, environment and
 * GameLevel. There are no methods, so nothing here keeps these values consistent with each other.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour {
	
	public static bool bPaid = false;
	public static bool bAdUnionOn = true;
	public static bool bBannerAds = true;
	public static bool bAdBuddiz = false;
	public static bool bKiipEnabled = true;
	public static bool bAmazonStore = false;
	public static bool bBlackBerryAppWorld = false;
	public static bool bGiftizEnable = false;
	public static ScreenAspectRatio aspectRatio = ScreenAspectRatio.WideScreen_16x9;
	
	/// <summary>
	/// Reference resolution of 1920 by 1080, the same 16:9 shape as the default aspectRatio.
	/// </summary>
	public static int ScreenWidth = 1920;
	public static int ScreenHeight = 1080;
	
	public static float transitionTime = 0.5f;
	
	//Flags 
	public static bool bReduceAds = false;
	public static bool bShowingPopupBox = false;
	public static bool bShowingSecondaryPopupBox = false;
	public static bool bShowAds = false;
	public static bool bGamePaused = false;
	public static bool bPlayerDead = false;
	
	//Levels
	public static int curLevel;
	public static bool bGameWon;
	public static int livesLeft;
	
	public static int ProfileNum = 0;
	public static bool bSoundMute = false;
	
	public static EMenu LastMenu;
	public static PurchaseType lastPurchaseType =  PurchaseType.None;
	
	public static GameLevel gameLevel;
	
	public static int curPlaneSelection;
	public static EnvironmentType environmentType;
}
