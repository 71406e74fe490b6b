/*
 * Checks Facebook login, sharing and More Games against the server that the harness starts.
 * Results are read from printed output, PlayerPrefs, the static login state and what the server
 * itself returns through Ask. LoggedIn brings a fresh Menu start to the logged-in state. Restart
 * starts the player again on the same prefs file to check what a second start reuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using NorlaNo;
using UnityEngine;
using Xunit;

/// <summary>Facebook login and More Games, against the back-end stand-in.</summary>
public class OnlineTests
{
    /// <summary>
    /// Reads from the server the gamer record for Facebook id 100001, the id the login uses.
    /// </summary>
    const string Gamer = "http://api.gameservice.example/gamer?app_key=YOUR_APP_KEY&game_id=28&facebook_id=100001";

    /// <summary>Asks the server stand-in (WWW goes to it).</summary>
    static string Ask(string url) { return new WWW(url).text; }

    static Harness LoggedIn(Action before = null)
    {
        // Unlike the Harness before action, this one runs after the Menu scene has started. The
        // daily reward is claimed out of the way first, and three seconds are left for the login
        // calls.
        Harness h = new Harness("Menu", withServer: true);
        if (before != null) before();
        h.Run("wait 2.5", "tap btnClaim", "wait 1", "tap Login", "wait 3");
        return h;
    }

    [Fact]
    public void LoginShowsTheNameAndSavesTheProfileAndDeviceTokenAndLogoutClearsIt()
    {
        using (Harness h = LoggedIn())
        {
            string shown = h.Run("show");
            Assert.Contains("txtName: \"Alice Pilot\"", shown);
            Assert.Contains("\"Log out\"", shown);
            // The profile is saved under FacebookProfile and the GCM device token is stored with
            // the server's gamer record. The access token never appears in the printed output.
            Assert.Contains("\"id\":\"100001\"", PlayerPrefs.GetString("FacebookProfile"));
            Assert.Contains("\"device_token_android\":\"" + com.TorroFen.GCM.GCMPlugin.DeviceToken + "\"", Ask(Gamer));
            Assert.DoesNotContain("access_token=" + PR_Config.FBAccessToken, h.Output);

            // Logging out shows Log in again and removes the saved profile.
            h.Run("tap Log out", "wait 1");
            Assert.Contains("\"Log in\"", h.Run("show"));
            Assert.False(PlayerPrefs.HasKey("FacebookProfile"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void SecondStartReusesTheSavedProfileAndSession()
    {
        using (Harness h = LoggedIn())
        {
            string token = PR_Config.FBAccessToken;
            // Restart resets the statics and reloads the prefs file but keeps the server. The
            // saved profile and token are therefore reused with no new /me request or login.
            string run = h.Restart("Menu") + h.Run("wait 2");
            Assert.DoesNotContain("graph.facebook.com/me?", run);
            Assert.DoesNotContain("FacebookLogin", run);
            Assert.Equal(token, PR_Config.FBAccessToken);
            string shown = h.Run("show");
            Assert.Contains("txtName: \"Alice Pilot\"", shown);
            Assert.Contains("\"Log out\"", shown);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void ShareAfterAWonLevelPostsThroughTheFeedDialog()
    {
        using (Harness h = LoggedIn())
        {
            h.Run("tap Play", "wait 1", "tap btnField", "wait 1", "tap 1", "wait 2", "tap btnClose", "wait 1",
                "hit Ring", "hit Ring", "hit Ring", "hit Coin", "hit Coin", "wait 2");
            Assert.Contains("Mission Accomplished!", h.Run("show"));
            List<string> posted = new List<string>();
            // The event is static, so the handler is removed in finally even if the tap throws.
            // The tap must give exactly one dialog success and a feed post captioned with the
            // level.
            PR_PluginsManager.dialogSucceedEvent += posted.Add;
            try { h.Run("tap btnShare", "wait 1"); }
            finally { PR_PluginsManager.dialogSucceedEvent -= posted.Add; }
            Assert.Single(posted);
            string feed = Ask("https://graph.facebook.com/me/feed?access_token=" + PR_Config.FBAccessToken);
            Assert.Contains("\"caption\":\"Level 1\"", feed);
            Assert.Contains("I just completed a stunt level", feed);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void MoreGamesListsAppsWithAStoreLinkAndGetOpensItAndCounts()
    {
        using (Harness h = new Harness("Menu", withServer: true))
        {
            // OpenedURLs keeps what earlier tests opened, so it is cleared before this test's
            // links are compared.
            Application.OpenedURLs.Clear();
            h.Run("wait 2.5", "tap btnClaim", "wait 1", "tap More Games", "wait 2");
            string shown = h.Run("show");
            Assert.Contains("txtName: \"Sky Racer\"", shown);
            Assert.Contains("txtName: \"Cloud Hopper\"", shown);
            // Only two apps are listed; the third is left out.
            Assert.DoesNotContain("Harbor Tycoon", shown);

            // Get opens the first app's market link and Get #2 the second's, in that order; the
            // server then counts one showing and two clicks.
            h.Run("tap Get", "wait 1", "tap Get #2", "wait 1");
            Assert.Equal(new[] { "market://details?id=example.skyracer", "market://details?id=example.cloudhopper" }, Application.OpenedURLs);
            string counts = Ask("http://api.promo-service.example/analytics/counts?campaign_id=YOUR_CAMPAIGN_ID");
            Assert.Contains("\"showed_count\":1,\"clicked_count\":2", counts);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void AnErrorPageInsteadOfTheAppListIsDropped()
    {
        // A separate server on a free loopback port answers every path with an HTML error page.
        // Host is pointed at it after the Harness is built, because the constructor clears it.
        WebApplication page = WebApplication.Create();
        page.Urls.Add("http://127.0.0.1:0");
        page.MapFallback(() => Results.Content("<html>Service Unavailable</html>", "text/html"));
        page.Start();
        using (page)
        using (Harness h = new Harness("Menu"))
        {
            WWW.Host = new Uri(page.Urls.First()).Authority;
            h.Run("wait 2.5", "tap btnClaim", "wait 1", "tap More Games", "wait 2");
            Assert.Empty(Engine.Errors);
            Assert.Contains("<html>Service Unavailable</html>", h.Output);
        }
    }

    [Fact]
    public void GamerIsCreatedWhenMissingAndFetchedWhenPresent()
    {
        using (Harness h = LoggedIn())
        {
            // The first login creates the gamer. Logging in again loads the same record by
            // resource key, and the server still counts one gamer.
            Assert.Contains("PR Gamer Created", h.Output);
            string key = PR_Facebook.prGamer.ResourceKey;
            string again = h.Run("tap Log out", "wait 1", "tap Log in", "wait 3");
            Assert.Contains("PR Gamer loaded", again);
            Assert.DoesNotContain("PR Gamer Created", again);
            Assert.Equal(key, PR_Facebook.prGamer.ResourceKey);
            Assert.Contains("\"count\":1", Ask("http://api.gameservice.example/gamer/count"));
        }
    }

    [Fact]
    public void ProfileLoadReportsOnceAfterTheGamerIsLoaded()
    {
        // Each report records whether the gamer was already loaded when the profile event fired.
        List<bool> gamerLoaded = new List<bool>();
        Action<string> seen = m => gamerLoaded.Add(PR_Facebook.prGamer != null);
        // Subscribed in the before action, after the scene has started.
        using (Harness h = LoggedIn(() => PR_Facebook.fbProfileSucceedEvent += seen))
        {
            Assert.Equal(new[] { true }, gamerLoaded);
            Assert.Single(Regex.Matches(h.Output, "Picture URL"));
            string again = h.Restart("Menu");
            // The handler is added again after Restart, which resets the game's static fields.
            // Each start must then report once with the gamer loaded and print the picture URL
            // once.
            PR_Facebook.fbProfileSucceedEvent += seen;
            again += h.Run("wait 2");
            Assert.Equal(new[] { true, true }, gamerLoaded);
            Assert.Single(Regex.Matches(again, "Picture URL"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void InvalidTokenLogsOutAndLogsInAgain()
    {
        using (Harness h = LoggedIn())
        {
            string token = PR_Config.FBAccessToken;
            WWWForm form = new WWWForm();
            form.AddField("access_token", token);
            // Posting the token to the logout endpoint makes the server refuse it. The next start
            // then finds it invalid, logs out, logs in again with a new token and saves the
            // profile again.
            Assert.Contains("true", new WWW("https://graph.facebook.com/logout", form).text);
            string run = h.Restart("Menu") + h.Run("wait 3");
            Assert.Contains("Access Token is not valid", run);
            Assert.Contains("Get Logged out message", run);
            Assert.Contains("Facebook profile loaded", run);
            Assert.NotEqual(token, PR_Config.FBAccessToken);
            Assert.Contains("txtName: \"Alice Pilot\"", h.Run("show"));
            Assert.True(PlayerPrefs.HasKey("FacebookProfile"));
        }
    }
}
