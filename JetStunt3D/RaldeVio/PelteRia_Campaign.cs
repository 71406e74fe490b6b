/*
 * Requests the campaign's app list with a GET that sends the campaign key as resource_key.
 */
using UnityEngine;
using System.Collections;
using RaldeVio;

namespace RaldeVio
{
	public class PelteRia_Campaign : PelteRia_Resource {
		public PelteRia_Campaign()
		{
		}
		
		public void GetAppList(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("resource_key", PelteRia_Config.CampaignKey);
			
			if(callbackFunction != null)
				Get("campaign/apps", data, callbackFunction);
			else
				Get("campaign/apps", data, CallbackFunction);
		}
		
		/// <summary>
		/// This callback only logs the result. PelteRia_Utility passes its own callback, which
		/// parses the app list instead.
		/// </summary>
		private int CallbackFunction(WWW www)
		{			
			if(www.error == null) {
				Debug.Log(www.text);
			} else {
				Debug.Log(www.error);
			}
			
			return 0;
		}
	}

}
