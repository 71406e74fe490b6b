/*
 * Reports campaign analytics events to the server by POSTing the configured campaign key and ID.
 */
using UnityEngine;
using System.Collections;
using RaldeVio;

namespace RaldeVio
{
	public class PelteRia_Analytics : PelteRia_Resource {
        public PelteRia_Analytics()
		{
		}
		
		/// <summary>
		/// Each call sends one POST. Without a callback, the default one only logs the response
		/// text or the error.
		/// </summary>
		public void IncreaseClickedCount(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("campaign_key", PelteRia_Config.CampaignKey);
			data.Add("campaign_id", PelteRia_Config.CampaignID);

			if(callbackFunction != null)
                Post("analytics/increase_clicked_count", data, callbackFunction);
			else
                Post("analytics/increase_clicked_count", data, CallbackFunction);
		}

        public void IncreaseShowedCount(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("campaign_key", PelteRia_Config.CampaignKey);
			data.Add("campaign_id", PelteRia_Config.CampaignID);

			if(callbackFunction != null)
                Post("analytics/increase_showed_count", data, callbackFunction);
			else
                Post("analytics/increase_showed_count", data, CallbackFunction);
		}

		/// <summary>
		/// Returns 0 whatever the outcome, since the connector discards the callback's return
		/// value.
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
