/*
 * Describes a feed post (target id, caption, description, link, picture, message). PostToWall
 * sends it as a form POST to the target's Graph API feed through PR_Connector.HttpPostWithUrl. The
 * fields must be filled before PostToWall is called, either by the seven-argument constructor or
 * directly, because it reads them at call time.
 */
using UnityEngine;
using System;
using System.Collections;

namespace NorlaNo
{
	// Reference : http://developers.facebook.com/docs/reference/dialogs/feed/
	public class PR_FBWallInfo {
	
		public string id;
		public string name;
		public string caption;
		public string description;
		public string link;
		public string picture_link;
		public string message;

		public PR_FBWallInfo()
		{
			this.id = String.Empty;
			this.name = String.Empty;
			this.caption = String.Empty;
			this.description = String.Empty; 
			this.link = String.Empty; 
			this.picture_link = String.Empty; 
			this.message = String.Empty; 
		}
		
		public PR_FBWallInfo(string friendID, string name, string caption, string description, string link, string picture_link, string message)
		{
			this.id = friendID;
			this.name = name;
			this.caption = caption;
			this.description = description; 
			this.link = link; 
			this.picture_link = picture_link; 
			this.message = message; 
		}

        public void PostToWall (System.Func<WWW, int> callbackFunction=null) {
			
			string url = string.Format("https://graph.facebook.com/{0}/feed", id);

			// Hashtable.Add throws on a repeated key, so each form field name may appear only
			// once. Null values are accepted as entries.
			Hashtable data = new Hashtable();
			data.Add("access_token", PR_Config.FBAccessToken);
			data.Add("caption", caption);
			data.Add("description", description);
			data.Add("message", message);
			data.Add("picture", picture_link);
			data.Add("link", link);
			

			if (callbackFunction == null) {
				PR_Connector.Instance.HttpPostWithUrl( url, data, null);
			}
			else
			{
				PR_Connector.Instance.HttpPostWithUrl( url, data, callbackFunction);
			}
        }
	
		private int CallbackDefaults(WWW www) {
		  Debug.Log ("Getting callbacks");
			Debug.Log (www.text);
			return 0;
		}
		    
	}
}
