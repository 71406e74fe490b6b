/*
 * Holds shared image, fan page and store URLs, and picks which store page to link for the current
 * build.
 */
using UnityEngine;

public class Config_Links {

	public static string 	pictureLink_Heart 		= "http://images.example/games/candypop/icon_heart256.jpg";
	public static string 	pictureLink				= "http://images.example/games/candypop/icon_128.png";
	public static string 	pictureLink_Level				= "http://images.example/games/candypop/candypop_level.jpg";

	public static string 	fanPageURL				= "https://fanpage.example/jetstunt3dgame";
	
	public static string 	AppStoreLink_iOS		= "https://store.example/ios/jet-stunt-3d";
	public static string 	AppStoreLink_Android	= "http://store.example/android/jet-stunt-3d";
	public static string 	AppStoreLink_AdUnion		= "http://store.example/android/jet-stunt-3d-l";
	public static string 	AppStoreLink_Amazon		= "http://store.example/amazon/jet-stunt-3d";
	public static string 	AppStoreLink_WP8		= "http://store.example/wp8/jet-stunt-3d";
	public static string 	AppStoreLink_Blackberry		= "http://store.example/blackberry/jet-stunt-3d";

	
	/// <summary>
	/// AdUnion wins over Amazon, and every other build gets the Android link; the iOS, WP8 and
	/// Blackberry fields are never read here.
	/// </summary>
	public static string 	GetStoreLink()
	{
		if (GlobalVariables.bAdUnionOn)
			return AppStoreLink_AdUnion;
		else if (GlobalVariables.bAmazonStore)
			return AppStoreLink_Amazon;
		else
			return AppStoreLink_Android;
	}
}
