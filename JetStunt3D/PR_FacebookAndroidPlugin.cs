using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorlaNo;

/// <summary>
/// Static wrappers over one Java plugin object fetched once per process; on other platforms every
/// guarded call is a no-op.
/// </summary>
public class PR_FacebookAndroidPlugin : MonoBehaviour
{
	/// <summary>
	/// Android plugin
	/// </summary>
	private static AndroidJavaObject _facebookPlugin;

	/// <summary>
	/// Runs once before first use; off Android the plugin stays null, so unguarded methods below
	/// need an Android device.
	/// </summary>
	static PR_FacebookAndroidPlugin()
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		using(AndroidJavaClass cls = new AndroidJavaClass("com.TorroFen.PlayRivalsPlugin"))
		{
			// The Java class hands back its shared instance; only the class handle is disposed
			// here, the instance is kept for the life of the process.
			_facebookPlugin = cls.CallStatic<AndroidJavaObject>("instance");
		}
	}

	/// <summary>
	/// Shows the login dialog.
	/// </summary>
	/// <param name="permissions">Permissions.</param>
	private static void showLoginDialog(string[] permissions)
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		// Raw JNI is used so the C# string array is passed as one Java String[] argument rather
		// than being spread as separate arguments.
		IntPtr showLoginDialog = AndroidJNI.GetMethodID( _facebookPlugin.GetRawClass(), "showLoginDialog", "([Ljava/lang/String;)V");
		AndroidJNI.CallVoidMethod( _facebookPlugin.GetRawObject(), showLoginDialog, AndroidJNIHelper.CreateJNIArgArray( new object[] {permissions} ) );
	}

	/// <summary>
	/// Fbs the graph request.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="graphCall">Graph call.</param>
	/// <param name="parameters">Parameters.</param>
	private static void FBGraphRequest(PR_HttpType type, string graphCall, Hashtable parameters)
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		// Disposing the Java Bundle after the call releases only the C# side reference; the plugin
		// receives it before disposal.
		using (AndroidJavaObject bundle = new AndroidJavaObject("android.os.Bundle")) 
		{	
			// Looked up once per request and reused for every key/value pair.
			IntPtr putString = AndroidJNI.GetMethodID(bundle.GetRawClass(), "putString", "(Ljava/lang/String;Ljava/lang/String;)V");
			// One two-slot array is reused for each entry, so each pass overwrites both slots
			// before the call.
			object[] bundleParams = new object[2];

			if (parameters != null)
			{
				foreach(DictionaryEntry param in parameters) 
				{ 
					// Keys and values are turned into Java strings via their object form, so
					// non-string Hashtable entries depend on that conversion.
					bundleParams[0] = new AndroidJavaObject("java.lang.String", param.Key);
					bundleParams[1] = new AndroidJavaObject("java.lang.String", param.Value);
					AndroidJNI.CallVoidMethod(bundle.GetRawObject(), putString, AndroidJNIHelper.CreateJNIArgArray(bundleParams));
				}
			}				

			// The HTTP verb travels as its enum name, for example DELETE becomes "DELETE".
			_facebookPlugin.Call("FacebookGraphRequest", type.ToString(), graphCall, bundle);
		}
	}
	
	/// <summary>
	/// Shows the FB dialog.
	/// </summary>
	/// <param name="dialogType">Dialog type.</param>
	/// <param name="parameters">Parameters.</param>
	public static void ShowFBDialog(string dialogType, Dictionary<string, string> parameters)
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		using (AndroidJavaObject bundle = new AndroidJavaObject("android.os.Bundle")) 
		{	
			IntPtr putString = AndroidJNI.GetMethodID(bundle.GetRawClass(), "putString", "(Ljava/lang/String;Ljava/lang/String;)V");
			object[] bundleParams = new object[2];

			if (parameters != null)
			{
				// A null dictionary still opens the dialog, with an empty Bundle.
				foreach(KeyValuePair<string,string> param in parameters) 
				{ 
					bundleParams[0] = new AndroidJavaObject("java.lang.String", param.Key);
					bundleParams[1] = new AndroidJavaObject("java.lang.String", param.Value);
					AndroidJNI.CallVoidMethod(bundle.GetRawObject(), putString, AndroidJNIHelper.CreateJNIArgArray(bundleParams));
				}
			}
			
			_facebookPlugin.Call("showFBDialog", dialogType, bundle);
		}
	}

	/// <summary>
	/// Creates the shortcut.
	/// </summary>
	/// <param name="name">Name.</param>
	public static void CreateShortcut(string name)
	{
		// Unguarded: on non-Android platforms the plugin is null and this throws.
		PR_Config.Results += "Android : Creating shortcut";
		_facebookPlugin.Call("createShortcut", name);
	}

	/// <summary>
	/// Facebooks the initialise.
	/// </summary>
	/// <param name="appID">App I.</param>
	public static bool FacebookInitialise(string appID)
	{
		// Unguarded like the other thin wrappers; the plugin's return value is passed through
		// unchanged.
		return  _facebookPlugin.Call<bool>("init", appID);
	}

	/// <summary>
	/// Facebooks the login.
	/// </summary>
	/// <param name="permissions">Permissions.</param>
	public static void FacebookLogin(string[] permissions)
	{
		PR_Config.Results += "Android : Logging in to the facebook";
		showLoginDialog(permissions);
	}

	/// <summary>
	/// Facebooks the is session valid.
	/// </summary>
	public static bool FacebookIsSessionValid()
	{
		PR_Config.Results += "Android : Checking session valid";
		return _facebookPlugin.Call<bool>("isSessionValid");
	}

	/// <summary>
	/// Facebooks the logout.
	/// </summary>
	public static void FacebookLogout()
	{
		_facebookPlugin.Call("logout");
	}

	/// <summary>
	/// Gets the access token.
	/// </summary>
	/// <returns>The access token.</returns>
	public static string GetAccessToken()
	{
		return _facebookPlugin.Call<string>("getAccessToken");
	}

	/// <summary>
	/// Facebooks the app request.
	/// </summary>
	/// <param name="friendID">Friend I.</param>
	/// <param name="message">Message.</param>
	public static void FacebookAppRequest(string friendID, string message)
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		Dictionary<string, string> parameters;
		parameters = new Dictionary<string, string>()
		{
			{"to", friendID },
			{"message", message }
		};
		// Same dialog type as the all-friends request; only the "to" entry targets one friend.
		ShowFBDialog("apprequests", parameters);
	}

	/// <summary>
	/// Invites the friends.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void InviteFriends(string message)
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		Dictionary<string, string> parameters;
		parameters = new Dictionary<string, string>()
		{
			{"message", message }
		};
		ShowFBDialog("friends", parameters);
	}

	/// <summary>
	/// Facebooks the app request to friends.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void FacebookAppRequestToFriends(string message)
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		Dictionary<string, string> parameters;
		parameters = new Dictionary<string, string>()
		{
			{"message", message }
		};
		ShowFBDialog("apprequests", parameters);
	}

	/// <summary>
	/// Facebooks the delete app request.
	/// </summary>
	/// <param name="request_id">Request I.</param>
	public static void FacebookDeleteAppRequest(string request_id)
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		Hashtable parameters = new Hashtable();
		// Uses the token stored in PR_Config, not a fresh one from GetAccessToken.
		parameters.Add("access_token", PR_Config.FBAccessToken);
		// The request id itself is the graph path.
		FBGraphRequest(PR_HttpType.DELETE, request_id, parameters);
	}

	/// <summary>
	/// Facebooks the post feed message.
	/// </summary>
	/// <param name="friendID">Friend I.</param>
	/// <param name="name">Name.</param>
	/// <param name="caption">Caption.</param>
	/// <param name="description">Description.</param>
	/// <param name="link">Link.</param>
	/// <param name="picture_link">Picture link.</param>
	/// <param name="message">Message.</param>
	public static void FacebookPostFeedMessage(string friendID, string name, string caption, string description,  string link, string picture_link, string message)
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;

		Dictionary<string, string> parameters;
		parameters = new Dictionary<string, string>()
		{
			{"to", friendID },
			{"description", description },
			{"link", link },
			{"name", name },
			{"picture", picture_link},
			{"message", message},
			{"caption",caption }
		};
		ShowFBDialog("stream.publish", parameters);
	}
}
