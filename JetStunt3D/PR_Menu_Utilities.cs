/*
 * Editor helper that turns a short-lived Facebook token pasted by the user into an extended one.
 * It calls the Graph API token exchange with the app ID and secret from PR_Config, and
 * CallbackToken cuts the token out of the reply into a field shown for copying.
 */
using UnityEngine;
using NorlaNo;

public class PR_Menu_Utilities : MonoBehaviour {

    string strTempAccessToken = string.Empty;
    string accessToken = string.Empty;

    void OnGUI()
    {
        GUILayout.Label("Temp Access token from Graph API Explorer");
        strTempAccessToken = GUILayout.TextField(strTempAccessToken, GUILayout.Width(1000));
        
        GUILayout.Space(20);

        if (GUILayout.Button("Generate extended access token"))
        {
            string url = string.Format("https://graph.facebook.com/oauth/access_token?client_id={0}&client_secret={1}&grant_type=fb_exchange_token&fb_exchange_token={2}", PR_Config.FBAppID, PR_Config.FBAppSecret, strTempAccessToken);
            PR_Connector.Instance.HttpGetWithUrl(url, null, CallbackToken);
        }

        GUILayout.Space(20);

        GUILayout.Label("Extended access token.. Copy this and paste in PR_Config -> fb_AccessToken for testing inside Editor");
        GUILayout.TextField(accessToken, GUILayout.Width(1000));
    
    }

    int CallbackToken(WWW www)
    { 
        if (www.error == null)
        {
            string strTextResult = www.text;

            // Takes the text between the first '=' and the first '&', or the end:
            // "access_token=ABC&expires=9" gives index1 12, index2 16 and "ABC".
            int index1 = strTextResult.IndexOf("=");
            int index2 = strTextResult.IndexOf("&");
            if (index2 < 0)
                index2 = strTextResult.Length;

            accessToken = strTextResult.Substring(index1+1, index2 - index1 - 1);

            Debug.Log("Access Token received");

        }
        else
        {
            Debug.Log(www.error);
        }
        
        return 0;
    }
}
