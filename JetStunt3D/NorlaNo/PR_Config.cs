/*
 * Holds the game's fixed settings as static fields: the app title, Android push and licensing
 * identifiers, Facebook app credentials and permissions, and the game service's id, keys, scheme,
 * host and port. Most values are exposed through get-only properties, so they change only by
 * editing the initializers here. FBAccessToken also has a setter, and PR_Utility reads it when
 * posting a screenshot. A few fields are public and can be reassigned directly.
 */
using UnityEngine;

namespace NorlaNo
{
	public static class PR_Config
	{
		static string appTitle = "JetStunt3D";
	
		static string androidGCMID = "YOUR_GCM_SENDER_ID";
		static string androidGCM_API_Key = "YOUR_GCM_API_KEY";
		static string device_token_android = "this_is_a_device_token_for_android";
		static string androidPublicKey = "YOUR_ANDROID_LICENSE_PUBLIC_KEY";
		public static bool EnablePush = true;
		
		/// <summary>
		/// This field is public, so it can be reassigned directly even though the WeeklyChallenge
		/// property below only reads it.
		/// </summary>
		public static string weeklyChallenge = "weekly_challenge";
		static string fb_AppID = "YOUR_FACEBOOK_APP_ID";
		static string fb_AppSecret = "YOUR_FACEBOOK_APP_SECRET";	
		static string fb_AccessToken = "YOUR_FACEBOOK_ACCESS_TOKEN";
	
		/// <summary>
		/// The scheme already ends in "://", and the port is kept as a string rather than a number.
		/// </summary>
		static string scheme = "http://";
		
		static int game_id = 28;
		static string app_key = "YOUR_APP_KEY";
		static string app_secret = "YOUR_APP_SECRET";
		static string app_master_key = "YOUR_APP_MASTER_KEY";

		static string host = "api.gameservice.example";
		static string port = "80";
		
		public static string iOSPermissions = "publish_stream, offline_access, email";
		/// <summary>
		/// Lists the same three permissions as iOSPermissions, but as separate array entries
		/// instead of one comma-separated string.
		/// </summary>
		public static string[] androidPermissions = new string[] {"publish_stream", "offline_access", "email"};

		public static bool bReleaseVersion = false;
		public static string Results = string.Empty;

		#region GETTERS AND SETTERS

		public static string AppTitle { get { return appTitle; } }
		public static string AndroidGCMID { get { return androidGCMID; } }
		
		public static string DeviceTokenAndroid { get { return device_token_android; } } 
		public static string AndroidPublicKey { get { return androidPublicKey; } }	
		public static string WeeklyChallenge { get { return weeklyChallenge; } }
		
		public static string FBAppID { get { return fb_AppID; } }	
		public static string FBAppSecret { get { return fb_AppSecret; } }	

		/// <summary>
		/// FBAccessToken is the only property with a setter, and whatever is stored here is sent as
		/// access_token by PR_Utility's screenshot upload.
		/// </summary>
		public static string FBAccessToken 
		{ 
			get 
			{ 
				return fb_AccessToken; 
			} 
			set
			{
				fb_AccessToken = value;
			}
		}
		
		public static int GameID { get { return game_id; } }		

		public static string AppKey 
		{ 
			get 
			{ 
				return app_key; 
			} 
		}
		
		public static string AppSecret 
		{ 
			get 
			{ 
				return app_secret; 
			} 
		}

		public static string AppMasterKey 
		{ 
			get 
			{ 
				return app_master_key; 
			} 
		}

		public static string Scheme { get { return scheme; } }
		public static string Host { get { return host; } }		
		
		public static string Port { get { return port; } }

		#endregion
	}

}
