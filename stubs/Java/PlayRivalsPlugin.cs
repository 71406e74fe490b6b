// Stand-in for the game's Java Facebook plug-in (com.TorroFen.PlayRivalsPlugin): signs in, shows
// dialogs and makes Graph requests against the Graph host by HTTP (WWW, so WWW_HOST points it at the
// local server), and answers PR_PluginsManager by UnitySendMessage. The session (token and user id)
// is kept in fbsession.json beside the PlayerPrefs file, so it survives a restart; FB_USER names the
// user to sign in as (empty: the server's first user).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using android.os;
using com.unity3d.player;

namespace com.TorroFen
{
    public class PlayRivalsPlugin
    {
        const string Receiver = "PR_PluginsManager";
        const string GraphURL = "http://graph.facebook.com/";
        static readonly PlayRivalsPlugin the = new PlayRivalsPlugin();

        public static PlayRivalsPlugin instance() { return the; }

        public static string SessionPath
        {
            get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)), "fbsession.json"); }
        }

        static Dictionary<string, string> Session()
        {
            try { return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(SessionPath)); }
            catch (Exception) { return null; }
        }

        public bool init(string appID) { Debug.Log("Facebook: init " + appID); return true; }
        public bool isSessionValid() { return getAccessToken() != string.Empty; }

        public string getAccessToken()
        {
            Dictionary<string, string> s = Session();
            string token;
            return s != null && s.TryGetValue("access_token", out token) && token != null ? token : string.Empty;
        }

        public void showLoginDialog(string[] permissions)
        {
            WWWForm form = new WWWForm();
            form.AddField("user", Environment.GetEnvironmentVariable("FB_USER") ?? string.Empty);
            Http(GraphURL + "login", form, www =>
            {
                Dictionary<string, string> s = null;
                if (www.error == null)
                    try
                    {
                        JsonElement json = JsonDocument.Parse(www.text).RootElement;
                        s = new Dictionary<string, string>
                        {
                            ["access_token"] = json.GetProperty("access_token").GetString(),
                            ["id"] = json.GetProperty("id").GetString(),
                        };
                    }
                    catch (Exception) { }
                if (s == null)
                {
                    UnityPlayer.UnitySendMessage(Receiver, "AuthenticationFailed", Failure(www));
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(SessionPath));
                File.WriteAllText(SessionPath, JsonSerializer.Serialize(s));
                UnityPlayer.UnitySendMessage(Receiver, "LogInCompleted", s["access_token"]);
            });
        }

        public void logout()
        {
            string token = getAccessToken();
            if (File.Exists(SessionPath)) File.Delete(SessionPath);
            if (token == string.Empty)
            {
                UnityPlayer.UnitySendMessage(Receiver, "LogoutCompleted", "Logged out");
                return;
            }
            WWWForm form = new WWWForm();
            form.AddField("access_token", token);
            Http(GraphURL + "logout", form, www => UnityPlayer.UnitySendMessage(Receiver, "LogoutCompleted", "Logged out"));
        }

        /// <summary>The dialog is taken as confirmed at once: feed posts go to /me/feed, app
        /// requests and friend invitations to /me/apprequests.</summary>
        public void showFBDialog(string dialogType, Bundle bundle)
        {
            string edge = dialogType == "feed" || dialogType == "stream.publish" ? "feed"
                : dialogType == "apprequests" || dialogType == "friends" ? "apprequests" : null;
            if (edge == null || !isSessionValid())
            {
                UnityPlayer.UnitySendMessage(Receiver, "FBDialogFailed", edge == null ? "Unknown dialog " + dialogType : "No session");
                return;
            }
            Http(GraphURL + "me/" + edge, Form(bundle, null), www => UnityPlayer.UnitySendMessage(Receiver,
                www.error == null ? "FBDialogSucceed" : "FBDialogFailed", www.error == null ? www.text : Failure(www)));
        }

        /// <summary>type is GET (fields in the query), POST, or DELETE (a POST with method=delete).</summary>
        public void FacebookGraphRequest(string type, string graphCall, Bundle bundle)
        {
            string url = GraphURL + graphCall.TrimStart('/');
            WWWForm form = type == "GET" ? null : Form(bundle, type == "DELETE" ? "delete" : null);
            if (type == "GET")
            {
                List<string> query = new List<string>();
                foreach (KeyValuePair<string, string> f in Fields(bundle)) query.Add(WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value));
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", query);
            }
            Http(url, form, www => UnityPlayer.UnitySendMessage(Receiver,
                www.error == null ? "FBRequestReceived" : "FBRequestFailed", www.error == null ? www.text : Failure(www)));
        }

        public void createShortcut(string name) { Debug.Log("Android: create shortcut " + name); }

        /// <summary>The bundle's fields, plus the session's token unless the bundle carries one.</summary>
        List<KeyValuePair<string, string>> Fields(Bundle bundle)
        {
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            foreach (string key in bundle.keySet()) fields.Add(new KeyValuePair<string, string>(key, bundle.getString(key) ?? string.Empty));
            if (bundle.getString("access_token") == null) fields.Add(new KeyValuePair<string, string>("access_token", getAccessToken()));
            return fields;
        }

        WWWForm Form(Bundle bundle, string method)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> f in Fields(bundle)) form.AddField(f.Key, f.Value);
            if (method != null) form.AddField("method", method);
            return form;
        }

        static string Failure(WWW www) { return ((www.error ?? "Bad answer") + " " + www.text).Trim(); }

        /// <summary>Sends at once; the answer is taken on the main loop at the next frame, as the
        /// engine does for a coroutine waiting on a WWW, so a run is the same however fast frames go.</summary>
        static void Http(string url, WWWForm form, Action<WWW> answer)
        {
            WWW www = form == null ? new WWW(url) : new WWW(url, form);
            Engine.Post(() => answer(www));
        }
    }
}
