/*
 * Runs HTTP requests for the RaldeVio resources as Unity coroutines on one scene object. Resources
 * reach it through the static Instance, which finds the object on first use and keeps it until the
 * application quits. Each GET or POST goes through HttpASyncCall, which asks BuildURL for the full
 * address, waits on a WWW request and then passes the WWW to the caller's callback. GET data
 * travels in the query string, and POST data travels as form fields.
 */
using UnityEngine;
using System.Collections;

public class PelteRia_Connector : MonoBehaviour {
	private static PelteRia_Connector s_Instance = null;
	
	public static PelteRia_Connector Instance {
		get {
			if(s_Instance == null) {
				// The search runs only while s_Instance is null. If the scene holds no connector,
				// Instance returns null, so one must exist before any request.
				s_Instance = FindObjectOfType(typeof(PelteRia_Connector)) as PelteRia_Connector;
				if(s_Instance == null)
					Debug.LogWarning("Could not locate an PelteRia_Connector object. \n You have to have exactly one PelteRia_Connector in the scene.");
			}
			
			return s_Instance;
		}
	}
		
	void OnApplicationQuit() {
		// release reference on exit
		s_Instance = null;
	}

	public void HttpGet(string url, Hashtable data, System.Func<WWW, int> callbackFunction = null, bool bPlainUrl = false)
	{
		StartCoroutine(HttpASyncCall(PelteRia_HttpType.GET, url, data, callbackFunction, bPlainUrl));
	}
	
	public void HttpPost(string url, Hashtable data, System.Func<WWW, int> callbackFunction = null, bool bPlainUrl = false)
	{
		StartCoroutine(HttpASyncCall(PelteRia_HttpType.POST, url, data, callbackFunction, bPlainUrl));
	}


    public void DownloadPicture(string url, System.Func<WWW, int> callbackFunction)
    {
        StartCoroutine(DownloadPictureASync(url, callbackFunction));
    }
	
	private IEnumerator HttpASyncCall(PelteRia_HttpType type, string baseUrl, Hashtable data, System.Func<WWW, int> callbackFunction, bool bPlainUrl = false)
	{
		byte[] dummmy = new byte[1];
		dummmy[0] = 0x00;
		
		string url = baseUrl;
		url = BuildURL(type, baseUrl, data);
		
		WWW www;
		switch(type)
		{
		case PelteRia_HttpType.GET:
			www = new WWW(url);
			// Yielding the WWW suspends the coroutine until the response or an error arrives.
			yield return www;
			break;
		default:
			WWWForm form = new WWWForm();
			
				if(data != null)
				{
					foreach(DictionaryEntry pair in data) {
						form.AddField(pair.Key.ToString(), pair.Value.ToString());
					}
				}

            Hashtable headers = form.headers;
            byte[] rawData = form.data;

            // Only POST requests carry the campaign key in the Authorization header; GET requests
            // send no headers.
            headers["Authorization"] = RaldeVio.PelteRia_Config.CampaignKey;

            www = new WWW(url, rawData, headers);
			yield return www;
			break;
		}
		
		if(www.error != null)
			Debug.Log(www.error);
        
        //WWW response
		if(callbackFunction != null)
			callbackFunction.Invoke(www);
	}

    /// <summary>
    /// The picture URL is used as given, without BuildURL, timestamp or Authorization header.
    /// </summary>
    private IEnumerator DownloadPictureASync(string url, System.Func<WWW, int> callbackFunction = null)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
            Debug.LogWarning(www.error);

        //if the callback function is not null then invoke the target function
        if (callbackFunction != null)
            callbackFunction.Invoke(www);
    }


    private string BuildURL(PelteRia_HttpType type, string baseUrl, Hashtable data)
	{
		string url = RaldeVio.PelteRia_Config.Scheme + RaldeVio.PelteRia_Config.Host + ":" + RaldeVio.PelteRia_Config.Port + "/";
		url += baseUrl;
		
		switch(type) {
		case PelteRia_HttpType.GET:
			if(data != null) {
				int i = 0;
				// Pairs follow Hashtable enumeration order, not insertion order. For example,
				// {a=1} on "campaign/apps" gives ".../campaign/apps?a=1&timestamp=...".
				foreach(DictionaryEntry pair in data) {
					if(i == 0)
						url += "?" + pair.Key + "=" + pair.Value;
					else
						url += "&" + pair.Key + "=" + pair.Value;
					
					i++;
				}
				url += "&timestamp=" + System.DateTime.UtcNow.ToString();
			} else {
				url += "?timestamp=" + System.DateTime.UtcNow.ToString();
			}
			break;
		}
		
		url = url.Replace("\r\n", "\n");
		// EscapeUriString leaves '#' unescaped, and a raw '#' would start a fragment, so it is
		// replaced by hand.
		url = System.Uri.EscapeUriString(url).Replace("#", "%23");

		Debug.Log(type + " : " + url);
		
		return url;
	}
}
