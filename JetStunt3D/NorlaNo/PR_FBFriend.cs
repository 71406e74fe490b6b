/*
 * Represents one Facebook friend (uid, name, picture link, score) and sends Graph API requests
 * through the shared PR_Connector instance. SetData fills the fields from one parsed response row.
 * The three request methods only build a URL and pass it to HttpGet with either the caller's
 * callback or CallbackDefaults. Nothing from those responses is written back into this object,
 * because the callback gets the raw WWW response.
 */
using UnityEngine;
using System;
using System.Collections;

namespace NorlaNo
{
	public class PR_FBFriend {
	
		public string uid; 
		public string name;
		public string picture_link;
		public double  score;

		public PR_FBFriend()
		{
			uid 			= String.Empty;
			name 			= String.Empty;
			picture_link 	= String.Empty;
			score			= 0;
		}

		public PR_FBFriend(string uid, string name, string picture_link)
		{
			this.uid 		= uid; 
			this.name 		= name;
			this.picture_link 	= picture_link;
			this.score		= 0;
		}

		public void SetData (Hashtable data, bool bDebug=false) {
			// The value under "uid" must be a boxed double, or the unboxing cast throws; a missing
			// key yields null and a NullReferenceException. The picture link below is built from
			// this converted uid, so uid has to be assigned first.
			this.uid 		= ((double)data["uid"]).ToString(); 
			this.name 		= (string)data["name"];
			this.picture_link 	= string.Format("http://graph.facebook.com/{0}/picture" , this.uid);

			if (bDebug) {
				Debug.Log("uid : " + uid);
				Debug.Log("name : " + name);
				Debug.Log("picture_link : " + picture_link);
			}
		}
		
		
		/* Calling Restfull Facebook API to get the list of installed friends */
		public void GetInstalledFriendsList (System.Func<WWW, int> callbackFunction=null)
		{
			// Need to escape all of special characters especially for space and sharp
			string query = "SELECT uid, name, pic_square FROM user WHERE is_app_user=1 AND uid IN (SELECT uid2 FROM friend WHERE uid1 = me())";
			// Escaping runs before the replace because EscapeUriString leaves '#' alone but does
			// escape '%'. Replacing first would turn %23 into %2523.
			query = Uri.EscapeUriString(query).Replace("#","%23");
			
			string url = string.Format ("https://graph.facebook.com/fql?q={0}&access_token={1}", query, PR_Config.FBAccessToken);
			
			if (callbackFunction == null) {
				PR_Connector.Instance.HttpGet( url, null, CallbackDefaults, true);
			}
			else
			{
				PR_Connector.Instance.HttpGet( url, null, callbackFunction, true); 				
			}
		}
		
		/* Calling Restfull Facebook API to get the list of friends */
		public void GetFriendsList (string accessToken, string id, System.Func<WWW, int> callbackFunction=null) {
			string url = "https://graph.facebook.com/" + id + "/friends";
			url = url + "?access_token=" + accessToken;
			
			if (callbackFunction == null) {
				PR_Connector.Instance.HttpGet( url, null, CallbackDefaults, true);
			}
			else
			{
				PR_Connector.Instance.HttpGet( url, null, callbackFunction, true); 				
			}
		}
		
		
		/* Calling Restfull Facebook API to get the user's Photo or an User's profile photo */
		public void GetFriendPhoto (string id, System.Func<WWW, int> callbackFunction=null) {
			string url = "http://graph.facebook.com/" + id + "/picture";
			
			if (callbackFunction == null) {
				PR_Connector.Instance.HttpGet( url, null, CallbackDefaults, false);
			}
			else
			{
				PR_Connector.Instance.HttpGet( url, null, callbackFunction, false);
			}
		}
		
		/// <summary>
		/// On success, appends a newline and the body to the shared PR_Config.Results text and logs
		/// it. A failed request adds nothing, and the returned 0 carries no result.
		/// </summary>
		private int CallbackDefaults(WWW www) {
			if(www.error == null){
				PR_Config.Results += "\n" + www.text;			
				Debug.Log(www.text);
			}
			return 0;
		}
		
	    
	}
}
