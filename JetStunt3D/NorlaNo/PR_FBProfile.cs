/*
 * Holds the signed-in user's Facebook profile. LoadUserInfo requests the "me" record with the
 * token from PR_Config, and SetData copies fields from the parsed Hashtable through
 * PR_Utility.ParseString.
 */
using UnityEngine;
using System;
using System.Collections;

namespace NorlaNo
{
	public class PR_FBProfile {
	
		public string id;
		public string email;
		public string picture;
		public string link;
		public string gender; 
		public string name;
		public string location; 
		public string country; 

		public PR_FBProfile()
		{
			this.id = String.Empty;
			this.name = String.Empty;
			this.email = String.Empty;
			this.picture = String.Empty; 
			this.gender = String.Empty; 
			this.link = String.Empty; 
			this.location = String.Empty; 
		}

		public void SetData (Hashtable data)
		{
			this.id = PR_Utility.ParseString(data,"id");
			this.name = PR_Utility.ParseString(data,"name");
			this.email = PR_Utility.ParseString(data,"email");
			this.link = PR_Utility.ParseString(data,"link");
			// Built after id is parsed so that the URL embeds the new id. SetData does not touch
			// gender and location, so they keep their earlier values.
			this.picture = string.Format("https://graph.facebook.com/{0}/picture?type=large&access_token={1}", this.id, PR_Config.FBAccessToken);
		}
		
		/* Calling Restfull Facebook API to get the FB user info */
        public void LoadUserInfo (System.Func<WWW, int> callbackFunction=null) {
			string url = string.Format("https://graph.facebook.com/me?access_token={0}", PR_Config.FBAccessToken);
			 
			if (callbackFunction == null) {
				PR_Connector.Instance.HttpGet( url, null, CallbackDefaults, true);
			}
			else
			{
				PR_Connector.Instance.HttpGet( url, null, callbackFunction, true);
			}
        }
		
		/// <summary>
		/// Logs the body on success or the error text on failure.
		/// </summary>
		private int CallbackDefaults(WWW www) {
				if(www.error == null){
					Debug.Log(www.text);
				}else{
					Debug.Log (www.error);
				}
			
			return 0;
		}
		    
	}
}
