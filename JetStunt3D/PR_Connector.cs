using UnityEngine;
using System.Collections;
using NorlaNo;

/// <summary>
/// Connector to the PR game server and the Facebook Graph API. Relative paths go to PR_Config's
/// host; a plain URL is requested as given. WWW only sends GET and POST, so a delete is a POST
/// carrying "_method=DELETE".
/// </summary>
public class PR_Connector : MonoBehaviour {
	private static PR_Connector s_Instance = null;

	public static PR_Connector Instance {
		get {
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(PR_Connector)) as PR_Connector;
				if(s_Instance == null)
					Debug.LogWarning("Could not locate an PR_Connector object. \n You have to have exactly one PR_Connector in the scene.");
			}

			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		s_Instance = null;
	}

	public void HttpGet(string url, Hashtable data, System.Func<WWW, int> callbackFunction = null, bool bPlainUrl = false)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.GET, bPlainUrl ? url : BuildURL(PR_HttpType.GET, url, data), data, callbackFunction));
	}

	public void HttpPost(string url, Hashtable data, System.Func<WWW, int> callbackFunction = null, bool bPlainUrl = false)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.POST, bPlainUrl ? url : BuildURL(PR_HttpType.POST, url, data), data, callbackFunction));
	}

	public void HttpDelete(string url, Hashtable data, System.Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.DELETE, BuildURL(PR_HttpType.DELETE, url, data), data, callbackFunction));
	}

	public void HttpGetWithUrl(string url, Hashtable data, System.Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.GET, AddQuery(url, data), data, callbackFunction));
	}

	public void HttpPostWithUrl(string url, Hashtable data, System.Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.POST, url, data, callbackFunction));
	}

	public void DownloadProfilePicture(string url, System.Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.GET, url, null, callbackFunction));
	}

	/// <summary>
	/// Posts the fields and one file as a multipart form.
	/// </summary>
	public void UploadFile(string url, string fieldName, string fileName, string mimeType, byte[] bytes, Hashtable data, System.Func<WWW, int> callbackFunction = null)
	{
		WWWForm form = CreateForm(data);
		form.AddBinaryData(fieldName, bytes, fileName, mimeType);
		StartCoroutine(Request(new WWW(url, form), callbackFunction));
	}

	/// <summary>
	/// URL of an Open Graph object page on the PR server, its properties in the query.
	/// </summary>
	public string GetFBStoryURL(string url, Hashtable data)
	{
		return AddQuery(BuildURL(PR_HttpType.POST, url, null), data);
	}

	private IEnumerator HttpASyncCall(PR_HttpType type, string url, Hashtable data, System.Func<WWW, int> callbackFunction)
	{
		// The access token is kept out of the log.
		Debug.Log(type + " : " + System.Text.RegularExpressions.Regex.Replace(url, "access_token=[^&]*", "access_token=..."));

		if(type == PR_HttpType.GET)
			return Request(new WWW(url), callbackFunction);

		WWWForm form = CreateForm(data);
		if(type == PR_HttpType.DELETE)
			form.AddField("_method", "DELETE");
		return Request(new WWW(url, form), callbackFunction);
	}

	private IEnumerator Request(WWW www, System.Func<WWW, int> callbackFunction)
	{
		yield return www;

		if(www.error != null)
			Debug.Log(www.error);

		if(callbackFunction != null)
			callbackFunction.Invoke(www);
	}

	private WWWForm CreateForm(Hashtable data)
	{
		WWWForm form = new WWWForm();
		if(data != null)
		{
			foreach(DictionaryEntry pair in data)
				form.AddField(pair.Key.ToString(), pair.Value == null ? string.Empty : pair.Value.ToString());
		}
		return form;
	}

	/// <summary>
	/// Relative path on the PR server (an absolute URL is kept); a GET carries its data and a
	/// timestamp in the query.
	/// </summary>
	private string BuildURL(PR_HttpType type, string baseUrl, Hashtable data)
	{
		string url = baseUrl.Contains("://") ? baseUrl : PR_Config.Scheme + PR_Config.Host + ":" + PR_Config.Port + "/" + baseUrl;

		if(type == PR_HttpType.GET)
		{
			Hashtable query = data == null ? new Hashtable() : new Hashtable(data);
			query["timestamp"] = System.DateTime.UtcNow.ToString("o");
			url = AddQuery(url, query);
		}
		return url;
	}

	private string AddQuery(string url, Hashtable data)
	{
		if(data == null)
			return url;

		foreach(DictionaryEntry pair in data)
		{
			url += (url.Contains("?") ? "&" : "?") + WWW.EscapeURL(pair.Key.ToString()) + "=" + WWW.EscapeURL(pair.Value == null ? string.Empty : pair.Value.ToString());
		}
		return url;
	}
}
