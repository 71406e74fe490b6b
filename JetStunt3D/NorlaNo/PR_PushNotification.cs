/*
 * Sends a push notification to a Facebook user. It passes the app key, message and recipient id to
 * the inherited Get against "send_push_notification".
 */
using UnityEngine;
using System.Collections;



namespace NorlaNo
{
	public class PR_PushNotification : PR_Resource {
		public PR_PushNotification () {
		}
		
		public void SendPushNotification (string recipientID,  string message, System.Func<WWW, int> callbackFunction=null) {
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("message", message);
			data.Add("recipient_facebook_id", recipientID);
			
			// Setting up a resonable callback function
			if( callbackFunction != null){
				Get("send_push_notification", data, callbackFunction);
			}else{
				Get("send_push_notification", data, CallbackDefault);
			}
			
		}
		
		/// <summary>
		/// Appends the response body to PR_Config.Results whether or not the request failed. The
		/// body is logged only when bReleaseVersion is false.
		/// </summary>
		private int CallbackDefault(WWW www){
			if(!PR_Config.bReleaseVersion)
				Debug.Log ("Sending a new notification message : " + www.text);
			PR_Config.Results += www.text;
			return 0;
		}
	}
}
