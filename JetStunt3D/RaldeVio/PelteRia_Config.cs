/*
 * Holds the static settings for reaching the promotion service: a campaign key and ID plus the
 * scheme, host and port of the server. The values are set in private static initializers and
 * exposed only through getters, so they are shared by all instances and changing them means
 * editing the initializers.
 */
namespace RaldeVio
{
    public class PelteRia_Config
    {
        public PelteRia_Config() { }

        private static string campaignKey = "YOUR_CAMPAIGN_KEY";
        private static string campaignID = "YOUR_CAMPAIGN_ID";
        /// <summary>
        /// Scheme carries the "://" separator with it, and port is kept as a string rather than a
        /// number.
        /// </summary>
        private static string scheme = "http://";
        private static string host = "api.promo-service.example";
        private static string port = "80";

        public static string CampaignKey
        {
            get
            {
                return campaignKey;
            }
        }
        public static string CampaignID
        {
            get
            {
                return campaignID;
            }
        }
        public static string Scheme
        {
            get
            {
                return scheme;
            }
        }

        public static string Host
        {
            get
            {
                return host;
            }
        }

        public static string Port
        {
            get
            {
                return port;
            }
        }
    }
}
