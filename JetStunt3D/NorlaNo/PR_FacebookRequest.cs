/*
 * Holds one Facebook app request filled from a Graph API JSON object. It can list the player's app
 * requests through an HTTP GET and delete this request through the Android plugin.
 */
using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{

	public class PR_FacebookRequest
	{

		/// <summary>
		/// Fields start as empty strings rather than null, and created_time holds the current UTC
		/// time until SetData replaces it.
		/// </summary>
		public PR_FacebookRequest ()
		{
			request_id = string.Empty;
			app_name = string.Empty;
			app_namespace = string.Empty;
			app_id = string.Empty;
			recipient_name = string.Empty;
			recipient_id = string.Empty;
			sender_name = string.Empty;
			sender_id = string.Empty;
			message = string.Empty;
			created_time = DateTime.UtcNow;
		}

		public void DeleteAppRequest()
		{
			// An unset ID stops the call with a warning; otherwise deletion is handed to the
			// Android plugin.
			if((request_id == null) || (request_id == string.Empty))
			{
				Debug.LogWarning("Can't delete request with id null");
				return;
			}
			PR_FacebookAndroidPlugin.FacebookDeleteAppRequest(request_id);
		}
		
		public void GetAppRequests(Func<WWW, int> callbackFunction=null)
		{
			// The URL uses the loaded gamer's Facebook ID, so the method returns early with a
			// warning when no gamer is loaded. Without a caller callback the response is only
			// logged.
			if(PR_Facebook.prGamer == null)
			{
				Debug.LogWarning("pRGamer information must be loaded before retrieving app requests");
				return;
			}
			string url = string.Format("https://graph.facebook.com/{0}/apprequests?access_token={1}", PR_Facebook.prGamer.FacebookID, PR_Config.FBAccessToken);
			if(callbackFunction == null)
			{
				PR_Connector.Instance.HttpGet(url, null, CallbackDefaults, true);
			}
			else
			{
				PR_Connector.Instance.HttpGet(url, null, callbackFunction, true);
			}
			
		}
		
		/// <summary>
		/// Reads the request ID and message from the top level, and the app, recipient and sender
		/// from the nested application, to and from objects.
		/// </summary>
		public void SetData(Hashtable data)
		{
			request_id = PR_Utility.ParseString(data, "id");
			Hashtable dataApp = (Hashtable)data["application"];
			app_name = PR_Utility.ParseString(dataApp, "name");
			app_namespace = PR_Utility.ParseString(dataApp, "namespace");
			app_id = PR_Utility.ParseString(dataApp, "id");
			Hashtable dataTo = (Hashtable)data["to"];
			recipient_name = PR_Utility.ParseString(dataTo, "name");
			recipient_id = PR_Utility.ParseString(dataTo, "id");
			Hashtable dataFrom = (Hashtable)data["from"];
			sender_name = PR_Utility.ParseString(dataFrom, "name");
			sender_id = PR_Utility.ParseString(dataFrom, "id");
			message = PR_Utility.ParseString(data, "message");
			created_time = PR_Utility.ParseDate(data, "created_time");
		}
		
		private int CallbackDefaults(WWW www)
		{
			if( www.error == null)
			{
				Debug.Log(www.text);
			}
			else
			{
				Debug.Log(www.error);
			}
			return 0;
		}
		
		private int CallbackDeleteRequest(WWW www)
		{
			Debug.Log("Call back delete app request received");
			return 0;
		}
		
		public string request_id;
		public string app_name;
		public string app_namespace;
		public string app_id;
		public string recipient_name;
		public string recipient_id;
		public string sender_name;
		public string sender_id;
		public string message;
		public DateTime created_time;
	}

}
