/*
 * Forwards push-notification registration to a Java plugin singleton, which the static constructor
 * fetches on Android only; the other methods call into that shared object.
 */
using UnityEngine;
using NorlaNo;

public class PR_PushAndriodPlugin : MonoBehaviour
{
	private static AndroidJavaObject _pushPlugin;
	
	static PR_PushAndriodPlugin()
	{
		if(Application.platform != RuntimePlatform.Android)
			return ;
		
		using(AndroidJavaClass cls = new AndroidJavaClass("com.TorroFen.GCM.GCMPlugin"))
		{
			_pushPlugin = cls.CallStatic<AndroidJavaObject>("instance");
		}

		// This call comes after the plugin is fetched because SetAppTitle calls through it.
		SetAppTitle(PR_Config.AppTitle);
	}
	
	public static void SetAppTitle (string appTitle)
	{
		_pushPlugin.Call("SetAppTitle", appTitle);
	}

	public static void RegisterDevice (string gcmID)
	{
		_pushPlugin.Call("GCMRegister", gcmID);
	}

	public static void UnRegisterDevice ()
	{
		_pushPlugin.Call("GCMUnRegister");
	}
}
