/*
 * Provides a lazily found scene instance, static helpers that read typed values out of a
 * Hashtable, and a screenshot post to Facebook. Each parse helper logs a warning and returns a
 * fallback (an empty string, 0, false or the current UTC time) when the key is missing or its text
 * won't parse. ShareScreenshotOnWall checks the session and starts shareScreenshot. That coroutine
 * captures the screen at the end of a frame, JPEG-encodes it and hands the bytes to PR_Connector
 * along with the access token and message. The response goes to the caller's callback, or to
 * callbackShareScreenshot when no callback is given.
 */
using UnityEngine;
using System.Collections;

public class PR_Utility : MonoBehaviour {

	
	/// <summary>
	/// Cache filled by the instance getter and cleared in OnApplicationQuit.
	/// </summary>
	static PR_Utility s_Instance = null;
		// This defines a static instance property that attempts to find the manager object in the scene and
		// returns it to the caller.
	public static PR_Utility instance {
		get {
			// The scene search runs only while the cache is null, so if no PR_Utility exists, null
			// is returned and the search repeats on every access.
			if(s_Instance==null) {
				//  FindObjectOfType(...) returns the first PR_Utility object in the scene.
				s_Instance = GameObject.FindObjectOfType(typeof (PR_Utility)) as PR_Utility;	
				if(s_Instance==null) {
					Debug.Log ("Could not locate an PR_Utility object. \n You have to have exactly one PR_Utility in the scene.");
				}
			}
			return s_Instance;	
		}
	}
	
	void OnApplicationQuit() {
		// Dropping the reference on quit makes the next access search the scene again instead of
		// returning a destroyed object.
		s_Instance = null;
	}

	#region PARSING METHODS

	public static string ParseString(Hashtable data, string name)
	{
		if (data[name] != null)
		{
			// "&#x0040;" is the HTML character reference for '@'; it is turned back into '@'.
			return ((string)data[name]).Replace("&#x0040;", "@");
		}
		
		Debug.LogWarning("String : Cannot parse the value of " + name);
		return string.Empty;
	}
	
	public static int ParseInt(Hashtable data, string name)
	{
		int temp = 0;
		// Non-string values go through ToString, so a boxed 42 parses as 42, while "4.5" fails
		// TryParse and yields 0.
		if (data[name] != null && int.TryParse(data[name].ToString(), out temp))
			return int.Parse(data[name].ToString());
		
		Debug.LogWarning("Integer : Cannot parse the value of " + name);
		return 0;
	}

	public static int ParseIntFromString(string value)
	{
		int temp = 0;
		if (int.TryParse(value, out temp))
			return int.Parse(value);
		
		Debug.LogWarning("Integer : Cannot parse the value of " + value);
		return 0;
	}
	
	public static double ParseDouble(Hashtable data, string name)
	{
		double temp = 0;
		if (data[name] != null && double.TryParse(data[name].ToString(), out temp))
			return double.Parse(data[name].ToString());
	
		Debug.LogWarning("Double : Cannot parse the value of " + name);
		return 0;
	}

	public static bool ParseBool(Hashtable data, string name)
	{

		bool temp = false;
		if (data[name] != null && bool.TryParse(data[name].ToString(), out temp))
		return bool.Parse(data[name].ToString());

		Debug.LogWarning("Boolean : Cannot parse the value of " + name);
		return false;
	}

	public static System.DateTime ParseDate(Hashtable data, string name)
	{
		System.DateTime temp = new System.DateTime(0);
		// The entry is cast rather than converted, so it must already hold a string.
		if (data[name] != null && System.DateTime.TryParse((System.String)data[name], out temp))
			return System.DateTime.Parse((System.String)data[name]);
		
		Debug.LogWarning("Date : Cannot parse the value of " + name);
		// On failure the result is the current UTC time, so a missing date reads as "now" and only
		// the warning marks it.
		return System.DateTime.UtcNow;
	}


	public static System.DateTime ParseDateFromString(string value)
	{
		System.DateTime temp = new System.DateTime(0);
		if (System.DateTime.TryParse(value, out temp))
			return System.DateTime.Parse(value);
		
		Debug.LogWarning("Date : Cannot parse the value of " + value);
		return System.DateTime.UtcNow;
	}
	/// <summary>
	/// Returns d2 minus d1: with d1 at 10:00 and d2 at 10:30, the result is +30 minutes, and it is
	/// negative when d2 is earlier.
	/// </summary>
	public static System.TimeSpan CalculateTimeSpan(System.DateTime d1 , System.DateTime d2)
	{
		return d2-d1;
	}

	#endregion
	#region SOCAILMEDIA METHODS
	public void ShareScreenshotOnWall(string fbID, string message, System.Func<WWW, int> callbackFunction = null)
	{	
		if(NorlaNo.AldaRex.IsSessionValid())
		{
			// Without a callback, the upload result only gets logged by callbackShareScreenshot.
			if(callbackFunction == null)
				StartCoroutine(shareScreenshot(fbID, message, callbackShareScreenshot));
			else
				StartCoroutine(shareScreenshot(fbID, message, callbackFunction));
		}
		else
		{
			// With no valid session, nothing is captured and only the invalid-token event is
			// raised.
			PR_PluginsManager.Instance.InvalidAccessTokenEvent();
		}
	}
	Texture2D screenTex;
	bool bPixelsExisted = true;

	IEnumerator shareScreenshot(string fbID, string message, System.Func<WWW, int> callbackFunction)
	{

		
		// ReadPixels has to run after the frame has finished rendering, so the capture waits for
		// the end of the frame first.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		screenTex = new Texture2D (width, height, TextureFormat.RGB24, false);
		screenTex.ReadPixels (new Rect(0,0,width,height),0,0);
		screenTex.Apply ();
		
		// Encodes at quality 50, and the loop polls once per frame until the encoder reports it is
		// done.
		JPGEncoder encoder = new JPGEncoder(screenTex, 50);

		while(!encoder.isDone)
		{
			yield return new WaitForEndOfFrame();
		}
		
		Hashtable parameters = new Hashtable();
		parameters.Add("access_token", NorlaNo.PR_Config.FBAccessToken);
		parameters.Add("message", message);
		string url = string.Format("https://graph.facebook.com/{0}/photos", fbID.ToString(), NorlaNo.PR_Config.FBAccessToken);
		// The name carries a UTC timestamp, so a capture at 14:05:09 ends in "140509.jpg".
		string fileName = "screenshot" + System.DateTime.UtcNow.ToString("yyyyMMddHHmmss") + ".jpg";

		// The JPEG goes out as the "source" file field, with the token and message as extra form
		// fields.
		PR_Connector.Instance.UploadFile(url, "source", fileName, "image/jpeg", encoder.GetBytes(), parameters, callbackFunction);
		// The encoded bytes are sent, so the full-screen texture is released.
		Destroy(screenTex);
		
		print ("Screenshot captured");	
		
	}

	/// <summary>
	/// Always returns 0, since the int return only exists to fit Func&lt;WWW, int&gt;.
	/// </summary>
	int callbackShareScreenshot(WWW www)
	{
		if(www.error == null)
		{
			Debug.Log(www.text);
		}
		else
		{
			Debug.LogWarning(www.error);
		}
		return 0;
	}
	#endregion
}
