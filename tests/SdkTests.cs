/*
 * Drives each SDK demo scene with text commands and asserts on the text that comes back, which
 * mixes log lines with a dump of the rendered GUI. The commands tap a button by label, type into a
 * field by index, press a key, wait some seconds, or show the GUI tree. Each test calls Open once,
 * which builds a fresh Harness in h. Later h.Run calls in the same test continue that session, and
 * Dispose then tears it down. Every test ends by requiring Engine.Errors to be empty, so a logged
 * engine error fails the test even when the visible text matches.
 */
using System;
using System.Collections;
using System.Linq;
using NorlaNo;
using UnityEngine;
using Xunit;

/// <summary>The SDK test screens, from the player's scene table and GUI clicks, against the
/// server stand-in (whose request log, printed in process, shows what reached it).</summary>
public class SdkTests : IDisposable
{
    /// <summary>
    /// Assigned only by Open. Dispose dereferences it, so a test that never calls Open would throw
    /// when it is disposed.
    /// </summary>
    Harness h;

    /// <summary>
    /// Starts the given scene with the server enabled, runs the commands in order and returns their
    /// combined output.
    /// </summary>
    string Open(string scene, params string[] commands)
    {
        h = new Harness(scene, withServer: true);
        return h.Run(commands);
    }

    public void Dispose()
    {
        h.Dispose();
        // The dialog test sets FB_USER to choose which user signs in, and clearing it here keeps
        // that user from carrying over into the next test.
        Environment.SetEnvironmentVariable("FB_USER", null);
    }

    [Fact]
    public void MainOpensEachScreenAndEachComesBack()
    {
        Open("PR_Menu_Main");
        // Each row holds the main-menu button label, the scene that button should load, and the
        // command that returns to the main menu. The API test screen goes back with the Escape key
        // rather than a button.
        string[][] screens =
        {
            new[] { "APIs Test", "PR_Menu_APITests", "key Escape" },
            new[] { "Facebook Dialog Test", "PR_Menu_FacebookDialogs", "tap Go Back" },
            new[] { "Facebook WorkFlow", "PR_Menu_FacebookWorkFlow", "tap Go Back to Main Menu" },
            new[] { "In App Purchases", "PR_Menu_InAppPurchases", "tap Go Back" },
            new[] { "Push Notification", "PR_Menu_PushNotification", "tap Go Back to Main Menu" },
        };
        foreach (string[] s in screens)
        {
            // The 0.2 second wait gives the level time to load before loadedLevelName is read.
            h.Run("tap " + s[0], "wait 0.2");
            Assert.Equal(s[1], Application.loadedLevelName);
            h.Run(s[2], "wait 0.2");
            Assert.Equal("PR_Menu_Main", Application.loadedLevelName);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ApiTestsShowTheServersAnswersAndClear()
    {
        // "type 1 99999" fills field 1, which the score-setting taps that follow then send, so
        // 99999 shows up again in the score answers.
        string shown = Open("PR_Menu_APITests", "tap Clear", "tap Create Gamer", "wait 0.1", "tap Load Gamer", "tap COUNT", "wait 0.1",
            "type 1 99999", "tap Set Daily Score", "tap Set Weekly Score", "tap Set Daily Scores List", "wait 0.1", "tap Get Gamer Score List",
            "tap Weekly Friends scores List", "tap Daily Scores List", "tap AllTime scores List", "tap Daily Global Rank", "tap Daily Facebook Rank",
            "tap AllTime Facebook Rank List", "tap Start Weekly Challenge", "tap Set Game Prefs", "tap Set Custom Object data", "wait 0.1",
            "tap Get Weekly Challenge", "tap Get Game Prefs", "tap Gamer Objects List", "tap Reset", "wait 0.1",
            "tap Delete gamer", "wait 0.1", "show");
        Assert.Contains("Global Score List : [{\"id\":1,\"gamer_name\":\"Ethan\"", shown);
        // Only text from the results window onward is searched, so a matching earlier log line
        // cannot satisfy these checks.
        string panel = shown.Substring(shown.IndexOf("[Window] API Call results"));
        foreach (string answer in new[] { "{\"count\":1}", "\"score_desc\":\"weekly_score\",\"score_data\":99999",
            "\"score_data\":\"112,22,3,4,5,6,7,8,9,10\"", "{\"rank\":1}{\"rank\":1}", "\"challenge_desc\":\"weekly_challenge\"",
            "LevelStars\\\":63", "[{\"id\":1,\"object_desc\":\"object_desc01\",\"object_data\":\"data can be strings or anything\"",
            "\"Gamer data reset\"", "\"Gamer deleted\"" })
            Assert.Contains(answer, panel);
        // A second Clear leaves the result label empty, and that label is the last line of the
        // shown tree.
        Assert.EndsWith("[Button] Clear\n  [Label] \n", h.Run("tap Clear", "show"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DialogsPostRequestAndGiveLifeThenTheFriendAcceptsTheRequest()
    {
        Environment.SetEnvironmentVariable("FB_USER", "100001");
        // The first user's session waits a full second after Get Gamer Info before posting, and
        // each dialog must reach the graph host with status 200.
        string alice = Open("PR_Menu_FacebookDialogs", "tap Get Gamer Info", "wait 1", "tap Post Dialog Test", "tap Send App Request",
            "tap Send App Requests to friends", "tap Give Life", "tap Receive Life", "wait 0.5");
        foreach (string call in new[] { "/me/feed 200", "/me/apprequests 200", "/me/candy-pop:gave 200", "/me/candy-pop:received 200" })
            Assert.Contains("POST graph.facebook.com " + call, alice);
        // Bob, Alice's friend, signs in after Alice logs out.
        h.Run("tap Go Back", "wait 0.1", "tap Facebook WorkFlow", "wait 0.5", "tap Logout", "wait 0.2", "tap Go Back to Main Menu", "wait 0.1");
        // The user is switched only after logging out, so the next Get Gamer Info signs in as the
        // friend who received the requests.
        Environment.SetEnvironmentVariable("FB_USER", "100002");
        string bob = h.Run("tap Facebook Dialog Test", "wait 0.1", "tap Get Gamer Info", "wait 1", "tap Get App Requests", "wait 0.2", "show");
        Assert.Contains("\"from\":{\"name\":\"Alice Pilot\"", bob);
        Assert.Contains("[Box] JetStunt3D\n  [Field 1] I am using PlayRivals API", bob);
        // After Accept, reloading the requests shows no Accept button, meaning the accepted
        // request is no longer listed.
        Assert.DoesNotContain("[Button] Accept", h.Run("tap Accept", "wait 0.2", "tap Get App Requests", "wait 0.2", "show"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WorkFlowRanksComparesSortedSharesAndLogsOut()
    {
        // Two of the compared friends' daily scores first, from the API test screen.
        string shown = Open("PR_Menu_APITests", "type 0 2", "tap Create Gamer", "wait 0.1", "type 1 500", "tap Set Daily Score",
            "type 0 10", "tap Create Gamer", "wait 0.1", "type 1 700", "tap Set Daily Score", "wait 0.1", "key Escape", "wait 0.1",
            "tap Facebook WorkFlow", "tap Set daily score", "wait 1", "type 0 x", "tap Set daily score",
            "type 0 9999", "tap Set daily score", "tap Set weekly score", "tap Set All Time score", "wait 0.2",
            "tap Get Global Rank", "tap Get Facebook Weekly Rank", "tap Get Installed Friends list", "tap Test Brag", "tap Share screenshot", "wait 0.5",
            "tap Compare daily score", "wait 0.2", "show");
        // The two gamers created first (ids 2 and 10, with scores 500 and 700) are the friends
        // that Compare daily score ranks against the signed-in user's 9999.
        Assert.Contains("[Label] Name : Alice Pilot", shown);
        Assert.Contains("[Label] Global Ranking : 1\n  [Label] Facebook Weekly Ranking : 1", shown);
        Assert.Contains("\"name\":\"Bob Loop\"", shown);
        Assert.Contains("POST graph.facebook.com /me/feed 200", shown);
        Assert.Contains("POST graph.facebook.com /me/photos 200", shown);
        // Takes the lines after the last "Sorting the weekly scores." marker and stops at the next
        // GUI line, which starts with "  [". The result is the printed ranking, highest first:
        // 9999, 700, 500.
        string[] list = shown.Substring(shown.LastIndexOf("Sorting the weekly scores.")).Split('\n').Skip(1).TakeWhile(l => !l.StartsWith("  [")).ToArray();
        Assert.Equal(new[] { "Alice Pilot : 9999", "Brett : 700", "Noreen : 500" }, list);
        Assert.Contains("Get Logged out message from the Plugins : Logged out", h.Run("tap Logout", "wait 0.2"));
        // Checks that the session really ends, not just that the logout message was printed.
        Assert.False(AldaRex.IsSessionValid());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PurchasesAreAnsweredUnpaidAndRestoreAnswers()
    {
        string shown = Open("PR_Menu_InAppPurchases", "wait 0.1", "tap Buy Small Pack", "tap Buy Medium Pack", "tap Buy Large Pack",
            "tap Android purchased test", "tap Android Item unavailable test", "tap Restore Transactions", "wait 0.1");
        Assert.Contains("BillingSupported: true", shown);
        // Four taps end as cancelled: the three packs plus the Android purchased test. The
        // unavailable-item test gets its own result code instead.
        Assert.Equal(4, shown.Split('\n').Count(l => l == "RequestPurchaseResponseReceived: RESULT_USER_CANCELED"));
        Assert.Contains("RequestPurchaseResponseReceived: RESULT_ITEM_UNAVAILABLE", shown);
        Assert.DoesNotContain("RequestPurchaseResponseReceived: RESULT_OK", shown);
        Assert.Contains("RestoreTransactionResponse: RESULT_OK", shown);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PushRegistersSendsAndUnregisters()
    {
        string shown = Open("PR_Menu_PushNotification", "tap Get Gamer Info", "wait 1", "tap Register Device", "wait 0.1",
            "type 0 100001", "tap Send Push Notification", "wait 0.1", "tap UnRegister Device", "wait 0.1", "show");
        foreach (string line in new[] { "Successfully update device token in AldaRex Server", "Device token already existed",
            "Sending a new notification message : {\"message\":\"Notification sent\",\"recipient_facebook_id\":\"100001\"" })
            Assert.Contains(line, shown);
        // The unregister request body ends with the plugin's device token, and the removal message
        // follows it as the very last output.
        Assert.EndsWith("\"device_token_android\":\"" + com.TorroFen.GCM.GCMPlugin.DeviceToken + "\"}\nDevice successfully remove from registration\n", shown);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UtilitiesFetchAndShowAnExtendedToken()
    {
        Open("PR_Menu_Utilities");
        // A short-lived token is fetched straight from the login endpoint, outside the GUI, and
        // then typed into field 0.
        string temp = (string)((Hashtable)MiniJSON.jsonDecode(new WWW("http://graph.facebook.com/login", new WWWForm()).text))["access_token"];
        string shown = h.Run("type 0 " + temp, "tap Generate extended access token", "wait 0.1", "show");
        // Substring(12) removes the 12-character "  [Field 1] " prefix. Single throws if field 1
        // appears zero times or more than once.
        string extended = shown.Split('\n').Single(l => l.StartsWith("  [Field 1] ")).Substring(12);
        Assert.Matches("^[0-9a-f]{32}$", extended);
        Assert.NotEqual(temp, extended);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TestPelteRiaPrintsThePromoApps()
    {
        // The promo app names must be printed one per line, in this order.
        Assert.Contains("Sky Racer\nCloud Hopper\nHarbor Tycoon\n", Open("TestPelteRia", "tap Get App List", "wait 0.1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachAdButtonReachesTheAdStandIn()
    {
        // Shown is static, so it is cleared first to keep entries from earlier runs out of the
        // comparison.
        com.letang.adunion.JoyAd4Unity.Shown.Clear();
        Open("AdunionEntry", "tap Show game start ad", "tap Show game pause ad", "tap Show game exit ad", "tap Show game gift",
            "tap Show default", "tap Show banner ad");
        // Each tap adds exactly one entry, in tap order, and the banner is requested at the
        // left-bottom position.
        Assert.Equal(new[] { "show ad gamestart", "show ad gamepause", "show ad gameexit", "show ad gamegift", "show ad gamedefault",
            "show banner " + AdUnionBannerPos.POS_LEFT_BOTTOM }, com.letang.adunion.JoyAd4Unity.Shown);
        Assert.Empty(Engine.Errors);
    }
}
