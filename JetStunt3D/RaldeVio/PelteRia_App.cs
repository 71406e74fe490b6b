/*
 * Holds the catalog data for one promoted app: a short description, artwork links and a link for
 * each store, on top of the Name and Description kept by the base resource. SetData copies every
 * field from one decoded JSON object (a Hashtable) whose keys match the snake_case field names, so
 * a caller decodes a response, builds one object per entry and calls SetData before reading the
 * properties. StoreURL then picks between the Amazon and Play links from a global flag, which must
 * be set before it is read.
 */
using System.Collections;
using RaldeVio;

namespace RaldeVio
{
    public class PelteRia_App : PelteRia_Resource
    {	
		/// <summary>
		/// Every field starts as an empty string, so an object read before SetData returns empty
		/// links rather than null.
		/// </summary>
		private string short_description = string.Empty;
		private string icon_url = string.Empty;
		private string small_banner_url = string.Empty;
		private string large_banner_url = string.Empty;
		private string website_url = string.Empty;
		private string appstore_url = string.Empty;
		private string playstore_url = string.Empty;
		private string amazon_url = string.Empty;
		private string marketplace_url = string.Empty;
		private string windows_store_url = string.Empty;
		private string blackberrymarket_url = string.Empty;

        public PelteRia_App()
        {
        }

        public string ShortDescription
        {
            get
            {
                return short_description;
            }
            set
            {
                short_description = value;
            }
        }
        public string IconURL
        {
            get
            {
                return icon_url;
            }
            set
            {
                icon_url = value;
            }
        }
        public string SmallBannerURL
        {
            get
            {
                return small_banner_url;
            }
            set
            {
                small_banner_url = value;
            }
        }
		public string LargeBannerURL
		{
			get
			{
				return large_banner_url;
			}
			set
			{
				large_banner_url = value;
			}
		}
        public string WebsiteURL
        {
	        get
	        {
                return website_url;
	        }
        	set
	        {
                website_url = value;
	        }
        }
        public string AppStoreURL
        {
	        get
	        {
                return appstore_url;
	        }
        	set
	        {
                appstore_url = value;
	        }
        }
        public string AmazonURL
        {
            get
            {
                return amazon_url;
            }
            set
            {
                amazon_url = value;
            }
        }
        public string PlayStoreURL
        {
	        get
	        {
                return playstore_url;
	        }
	        set
	        {
                playstore_url = value;
	        }
        }
        public string MarketplaceURL
        {
            get
            {
                return marketplace_url;
            }
            set
            {
                marketplace_url = value;
            }
        }
        public string WindowsStoreURL
        {
            get
            {
                return windows_store_url;
            }
            set
            {
                windows_store_url = value;
            }
        }
        public string BlackberryMarketURL
        {
            get
            {
                return blackberrymarket_url;
            }
            set
            {
                blackberrymarket_url = value;
            }
        }
        /// <summary>
        /// Read-only: returns amazon_url when GlobalVariables.bAmazonStore is true and
        /// playstore_url otherwise, so with the flag false it gives the PlayStoreURL value; none of
        /// the other store links are ever chosen here.
        /// </summary>
        public string StoreURL
        {
	        get
	        {
                if (GlobalVariables.bAmazonStore)
                    return amazon_url;
                return playstore_url;
	        }
        }
		/// <summary>
		/// Overwrites every field, including the inherited Name and Description, with what
		/// PelteRia_Utility.ParseString returns for each key, so the key strings must match the
		/// JSON names exactly, and a key the data lacks gets whatever ParseString yields for it.
		/// </summary>
		public void SetData(Hashtable data)
        {
            Name = PelteRia_Utility.ParseString(data, "name");
            ShortDescription = PelteRia_Utility.ParseString(data, "short_description");
            Description = PelteRia_Utility.ParseString(data, "description");
            IconURL = PelteRia_Utility.ParseString(data, "icon_url");
            SmallBannerURL = PelteRia_Utility.ParseString(data, "small_banner_url");
            LargeBannerURL = PelteRia_Utility.ParseString(data, "large_banner_url");
            WebsiteURL = PelteRia_Utility.ParseString(data, "website_url");
            AppStoreURL = PelteRia_Utility.ParseString(data, "appstore_url");
            PlayStoreURL = PelteRia_Utility.ParseString(data, "playstore_url");
            AmazonURL = PelteRia_Utility.ParseString(data, "amazon_url");
            MarketplaceURL = PelteRia_Utility.ParseString(data, "marketplace_url");
            WindowsStoreURL = PelteRia_Utility.ParseString(data, "windows_store_url");
            BlackberryMarketURL = PelteRia_Utility.ParseString(data, "blackberrymarket_url");
        }
    }
}
