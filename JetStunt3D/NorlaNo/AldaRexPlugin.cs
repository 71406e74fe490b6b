/*
 * Wraps Android plugin calls for Facebook login, sharing, app requests, in-app billing and push
 * registration behind static methods, and caches the Facebook profile in PlayerPrefs. After
 * Initialise, GetGamerInfo checks the session. With a valid session it stores the access token in
 * PR_Config, then either restores the cached profile and loads a partial profile through
 * PR_Facebook, or loads the full profile when nothing is cached. SaveGamerInfo writes the profile
 * as JSON under the same key that LogoutFacebook deletes. Social calls that need a session raise
 * PR_PluginsManager's InvalidAccessTokenEvent when the session is not valid.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

namespace NorlaNo
{
	public class AldaRex : MonoBehaviour 
	{
		private static bool bFacebookInitialised = false;
		private static bool InitialiseFacebook()
		{
			// The flag is set before the plugin init call, so after the first call this returns
			// true without calling the plugin again, whatever the first call returned.
			if (bFacebookInitialised) {
				return true;
			}
			if(!bFacebookInitialised){
				bFacebookInitialised = true;	
			}
			return PR_FacebookAndroidPlugin.FacebookInitialise(PR_Config.FBAppID);
		}
		
		public static void LoginWithFacebook()
		{
			Debug.Log("Try Calling FacebookLogin method.");
			PR_FacebookAndroidPlugin.FacebookLogin(PR_Config.androidPermissions);
		}
		
		private static void LogoutFromFacebook()
		{
			PR_FacebookAndroidPlugin.FacebookLogout();
			
		}
		
		public static bool IsSessionValid()
		{
			return PR_FacebookAndroidPlugin.FacebookIsSessionValid();
		}
		
		private static string GetFacebookAccessToken()
		{
			return PR_FacebookAndroidPlugin.GetAccessToken();
		}
		
	 	public static void CreateShortcut(string name)
		{
	 		PR_FacebookAndroidPlugin.CreateShortcut(name);
		}
		public static void Initialise()
		{
			InitialiseFacebook();
		}
		
	
		/// <summary>
		/// Deleting the cached profile first means the next GetGamerInfo takes the full
		/// LoadAldaRexProfile path.
		/// </summary>
		public static void LogoutFacebook()
		{
			PlayerPrefs.DeleteKey(PR_Prefs.FacebookProfile.ToString());
			LogoutFromFacebook();
		}
		
		/// <summary>
		/// True only when all four PR_Facebook fields are non-null. Unlike the other members this
		/// is an instance method, so it needs an AldaRex component to call it.
		/// </summary>
		public bool IsAllProfileLoaded()
		{
			return PR_Facebook.fbProfile != null && PR_Facebook.prGamer != null && PR_Facebook.profilePicture != null && PR_Facebook.fbInstalledFriendsList != null;
		}
		
		public static void GetGamerInfo(bool EnablePush = true)
		{
			// Stored before the session check, so the flag changes even when the session is
			// invalid and no profile is loaded.
			PR_Config.EnablePush = EnablePush;
			if (IsSessionValid()) {
				Debug.Log("Session is valid and retrieving the access token");
				DebugWriteLine("Session is valid and retrieving the access token");
				PR_Config.FBAccessToken = GetFacebookAccessToken();
				PR_Config.Results = PR_Config.Results + "\nSession is valid and access token retrieved";
				// A cached profile means only the partial profile is fetched.
				// LoadFacebookProfileInfo runs first so that PR_Facebook.fbProfile is filled from
				// the cache before that load starts.
				if (PlayerPrefs.HasKey(PR_Prefs.FacebookProfile.ToString())) {
					LoadFacebookProfileInfo();
					PR_Facebook.LoadAldaRexPartialProfile();
				} else {
					PR_Facebook.LoadAldaRexProfile();
				}
			} else {
				// With no valid session nothing is loaded and PR_Config.FBAccessToken keeps
				// whatever value it had before.
				DebugWriteLine("Invalid AccessToken and trying to login");
				PR_PluginsManager.Instance.InvalidAccessTokenEvent();
			}
		}
		
		
		/// <summary>
		/// Saves eight profile fields as a JSON object under the FacebookProfile key, the key
		/// GetGamerInfo tests with HasKey. With no profile only PlayerPrefs.Save runs, so an
		/// earlier cached profile stays in place.
		/// </summary>
		public static void SaveGamerInfo(bool registerPush = true)
		{
			if (PR_Facebook.fbProfile != null) {
				Hashtable fbProfilePrefs = new Hashtable();
				fbProfilePrefs.Add("id", PR_Facebook.fbProfile.id);
				fbProfilePrefs.Add("email", PR_Facebook.fbProfile.email);
				fbProfilePrefs.Add("picture", PR_Facebook.fbProfile.picture);
				fbProfilePrefs.Add("link", PR_Facebook.fbProfile.link);
				fbProfilePrefs.Add("gender", PR_Facebook.fbProfile.gender);
				fbProfilePrefs.Add("name", PR_Facebook.fbProfile.name);
				fbProfilePrefs.Add("location", PR_Facebook.fbProfile.location);
				fbProfilePrefs.Add("country", PR_Facebook.fbProfile.country);
				PlayerPrefs.SetString(PR_Prefs.FacebookProfile.ToString(), MiniJSON.jsonEncode(fbProfilePrefs));
			}
				
			PlayerPrefs.Save();
		}
		
		private static void LoadFacebookProfileInfo()
		{
			// Called only from GetGamerInfo, after HasKey has confirmed that the key exists.
			string storedFBPrefs = PlayerPrefs.GetString(PR_Prefs.FacebookProfile.ToString());
			PR_FBProfile fbProfile = new PR_FBProfile();
			
			// The decoded value is cast with as, so a stored value that does not decode to a JSON
			// object reaches SetData as null.
			fbProfile.SetData(MiniJSON.jsonDecode(storedFBPrefs) as Hashtable);
			PR_Facebook.fbProfile = fbProfile;
		}
		
		public static void SendNotification(string recipientID, string href, string template, Func<WWW,int> callbackFunction = null)
		{
			
		}
		
		public static void SendPushNotification(string recipientID, string message, Func<WWW,int> callbackFunction=null)
		{
			
			PR_PushNotification pushMessage = new PR_PushNotification();
			pushMessage.SendPushNotification(recipientID,message,callbackFunction);
		}
		
		public static void BragMessage(string friendID, string name, string caption, string description, string link, string picture_link, string message, Func<WWW,int> callbackFunction=null)
		{
			PR_FBWallInfo wallInfo = new PR_FBWallInfo(friendID, name, caption,description, link, picture_link,message);
			wallInfo.PostToWall(callbackFunction);
		}
		
		/// <summary>
		/// Unlike BragMessage, which posts through PR_FBWallInfo without a session check, this
		/// opens the plugin's feed dialog and checks the session first.
		/// </summary>
		public static void FacebookPostDialog(string friendID, string name, string caption, string description, string link, string picture_link, string message)
		{
			if (IsSessionValid()) {
				PR_FacebookAndroidPlugin.FacebookPostFeedMessage(friendID, name, caption, description, link, picture_link, message);
				return;
			} else {
				PR_PluginsManager.Instance.InvalidAccessTokenEvent();
			}
		}

		public static void InviteFriends(string message)
		{
			if (IsSessionValid()) {
				PR_FacebookAndroidPlugin.InviteFriends(message);
			} else {
				PR_PluginsManager.Instance.InvalidAccessTokenEvent();
			}
		}
		
		public static void SendAppRequest(string recipientID, string message)
		{
			if (IsSessionValid()) {
				PR_FacebookAndroidPlugin.FacebookAppRequest(recipientID, message);
				return;
			} else {
				PR_PluginsManager.Instance.InvalidAccessTokenEvent();
			}
		}
		
		public static void SendAppRequestToFriends(string message)
		{
			if (IsSessionValid()) {
				PR_FacebookAndroidPlugin.FacebookAppRequestToFriends(message);
				return;
			} else {
				PR_PluginsManager.Instance.InvalidAccessTokenEvent();
			}
		}
		
		/// <summary>
		/// The callback is handed to a new PR_FacebookRequest. With no valid session it is never
		/// invoked.
		/// </summary>
		public static void GetAppRequests(Func<WWW, int> callbackFunction = null)
		{
			if (IsSessionValid()) {
				PR_FacebookRequest fbRequest = new PR_FacebookRequest();
				fbRequest.GetAppRequests(callbackFunction);
				return;
			} else {
				PR_PluginsManager.Instance.InvalidAccessTokenEvent();
			}
		}
		
		/// <summary>
		/// The billing methods forward straight to PR_StoreKitAndroidPlugin with no session check
		/// and no return value.
		/// </summary>
		public static void StartInAppBilling()
		{
			PR_StoreKitAndroidPlugin.StartInAppBilling();
		}
		
		public static void StopInAppBilling()
		{
			PR_StoreKitAndroidPlugin.StopInAppBilling();
		}
		
		public static void PurchaseItem(string productID)
		{
			PR_StoreKitAndroidPlugin.PurchaseItem(productID);
		}
		
		public static void RequestProducts()
		{
			PR_StoreKitAndroidPlugin.RequestProducts();
		}
		
		public static void RestoreTransaction()
		{
			PR_StoreKitAndroidPlugin.RestoreTransaction();
		}

		public static void ShowMessageBox(string title, string text, bool bIncludeCancel=false)
		{
		}
		
		public static void DebugWriteLine(string text)
		{
			UnityEngine.Debug.Log(text);
		}
		
		public static bool IsTrial()
		{
			return false;
		}
	}
	
	/// <summary>
	/// Push registration sits in its own component and forwards the device ID to the push plugin.
	/// </summary>
	public class AldaRex_Push : MonoBehaviour
	{
		public static void RegisterDevice(string gcmID)
		{
			Debug.Log ("Registering a new device token");
			PR_PushAndriodPlugin.RegisterDevice(gcmID);
		}
		
		public static void UnRegisterDevice()
		{
			PR_PushAndriodPlugin.UnRegisterDevice();
		}
	}
}
