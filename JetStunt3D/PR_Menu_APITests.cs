/*
 * A Unity MonoBehaviour that draws eight draggable IMGUI windows of buttons, and each button fires
 * one call on the NorlaNo API classes with a null callback. Start sizes a gamer array that runs
 * parallel to the names and facebook_ids tables, and it copies the friend IDs into an ArrayList.
 * The seed window fills or acts on every slot at once. The other windows act on the slot chosen by
 * the gamerIndex text field and read the limit and page fields that several windows share. The
 * last window shows the static PR_Config.Results text, and on Android holding Escape loads the
 * main menu scene.
 */
using UnityEngine;
using System.Collections;
using NorlaNo;

public class PR_Menu_APITests : MonoBehaviour
{
    /// <summary>
    /// Slot i pairs names[i] with facebook_ids[i], so the array has one entry per Facebook ID
    /// (eleven) and valid gamer indexes run 0 to 10.
    /// </summary>
    private PR_Gamer[] myGamers;
    /// <summary>
    /// Holds the IDs from strFriendIDs as an ArrayList, which is the form the friends-score and
    /// Facebook-rank calls take; GetFacebookScoresList is given the string array instead.
    /// </summary>
    private ArrayList friendList;

    /// <summary>
    /// Kept between OnGUI passes so the results scroll view does not jump back to the top on every
    /// repaint.
    /// </summary>
    private Vector2 scrollPos = Vector2.zero;
    /// <summary>
    /// Each Rect is written back from GUILayout.Window every pass, so a dragged window keeps its
    /// new place; the height is only a starting size, because a layout window grows to fit its
    /// contents.
    /// </summary>
    private Rect windowSeedData = new Rect(20, 10, 800, 50);
    private Rect windowGamer = new Rect(20, 70, 1000, 50);
    private Rect windowScoreList = new Rect(20, 160, 800, 50);
    private Rect windowRanking = new Rect(20, 230, 800, 50);
    private Rect windowNeighourhoodRanking = new Rect(20, 295, 800, 50);
    private Rect windowGamePrefs = new Rect(20, 360, 800, 50);
    private Rect windowCustomObject = new Rect(20, 420, 800, 50);

    private Rect windowResults = new Rect(20, 480, 1000, 100);

    /// <summary>
    /// Kept as text because it backs a TextField, and it is parsed again on every click rather than
    /// once.
    /// </summary>
    private string gamerIndex = "0";

    private float btnWidth = 150;
    private float btnWidthBig = 200;
    private float btnHeight = 80;

    private string gamer_fb_email = "player01@gmail.com";
    private string gamer_fb_id = "655233";

    /// <summary>
    /// Loops run to facebook_ids.Length and index names with the same i, so names must be at least
    /// as long as facebook_ids or creating gamers throws.
    /// </summary>
    private string[] names = { "Ethan", "Wade", "Noreen", "Lynn", "Santiago", "Madyson", "Zackery", "Bonnie", "Andre", "Cora", "Brett" };
    private string[] facebook_ids = { "655231", "655232", "655233", "655234", "655235", "655236", "655237", "655238", "655239", "655240", "655241" };
    /// <summary>
    /// Five of the eleven seeded IDs, so friend lists and Facebook rankings cover a subset of the
    /// created gamers.
    /// </summary>
    private string[] strFriendIDs = { "655231", "655233", "655234", "655236", "655240" };

    /// <summary>
    /// Board keys shared by the seed scores, the per-gamer score buttons, the list windows and the
    /// rank calls; all of them must match for a seeded score to show up in a list.
    /// </summary>
    private string dailyScore = "daily_score";
    private string weeklyScore = "weekly_score";
    private string allTimeScore = "allTime_score";

    /// <summary>
    /// Both descriptions are edited through text fields in their own windows, so the seed buttons
    /// use whatever text is current at the time of the click.
    /// </summary>
    private string prefsDesc = "prefs_desc01";
    private string objectDesc = "object_desc01";
    private string objectData = "data can be strings or anything";

    /// <summary>
    /// These three strings back text fields; limit and page typed in the score-list window also
    /// feed the friends-score buttons and the neighbourhood lists.
    /// </summary>
    private string score = "12345";
    private string limit = "10";
    private string page = "1";

    void Start()
    {
        // Slots stay null until "Create gamers", "Load Gamers", "Load Gamer" or "Create Gamer"
        // fills them; every per-gamer button dereferences a slot and throws
        // NullReferenceException when it is still empty.
        myGamers = new PR_Gamer[facebook_ids.Length];

        // Built once here, so changing strFriendIDs at runtime would not reach the ArrayList.
        friendList = new ArrayList();
        foreach (string gamerID in strFriendIDs)
            friendList.Add(gamerID);
    }

    void Update()
    {
        //Back to main menu if pressing Escape.
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey stays true for every frame the key is held, and Unity maps the Android back
            // button to Escape.
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.LoadLevel("PR_Menu_Main");
            }
        }
    }

    /// <summary>
    /// OnGUI can run several times per frame, once for each event; each window needs its own id,
    /// here 0 to 7, or the windows would clash.
    /// </summary>
    void OnGUI()
    {
        windowSeedData = GUILayout.Window(0, windowSeedData, UpdateWindow_SeedData, "Seeds and Test data");
        windowGamer = GUILayout.Window(1, windowGamer, UpdateWindow_Gamer, "Gamer Data and scores");
        windowScoreList = GUILayout.Window(2, windowScoreList, UpdateWindow_GlobalScoresList, "Global and facebook score lists");
        windowRanking = GUILayout.Window(3, windowRanking, UpdateWindow_GlobalAndFacebookRanking, "Global and facebook Rankings");
        windowNeighourhoodRanking = GUILayout.Window(4, windowNeighourhoodRanking, UpdateWindow_NeighourhoodRanking, "Neighbourhood Rankings and Challenges");
        windowGamePrefs = GUILayout.Window(5, windowGamePrefs, UpdateWindow_GamePrefs, "GamePrefs");
        windowCustomObject = GUILayout.Window(6, windowCustomObject, UpdateWindow_CustomObject, "Custom Object Field");
        windowResults = GUILayout.Window(7, windowResults, UpdateWindow_Results, "API Call results");
    }

    void UpdateWindow_SeedData(int id)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        //Create and load all Gamers.
        if (GUILayout.Button("Create gamers", GUILayout.Width(btnWidth)))
        {
            // Each created gamer is kept in its slot, so scores, prefs or objects can be set
            // without loading the gamers first.
            for (int i = 0; i < facebook_ids.Length; i++)
            {
                myGamers[i] = new PR_Gamer(names[i], string.Format("{0}@gmail.com", names[i]), facebook_ids[i]);
                // The null callback means nothing here reacts to the reply; the results window is
                // the only view of what came back.
                myGamers[i].CreateGamer(null);
            }
        }
        if (GUILayout.Button("Load Gamers", GUILayout.Width(btnWidth)))
        {
            for (int i = 0; i < facebook_ids.Length; i++)
            {
                // The gamer is built from its Facebook ID alone, unlike Create, which also passes
                // a name and an email.
                myGamers[i] = new PR_Gamer(facebook_ids[i]);
                myGamers[i].LoadGamer(null);
            }
        }
        if (GUILayout.Button("Delete gamers", GUILayout.Width(btnWidth)))
        {
            for (int i = 0; i < facebook_ids.Length; i++)
            {
                // Needs every slot filled by a create or load first.
                myGamers[i].DeleteGamer(null);
            }
        }

        //Create Scores
        if (GUILayout.Button("Create Scores", GUILayout.Width(btnWidth)))
        {
            for (int i = 0; i < facebook_ids.Length; i++)
            {
                // Random.Range with int bounds excludes the maximum, so daily and weekly scores
                // fall in 100..4999 and all-time scores in 4000..9999.
                myGamers[i].SetScore(dailyScore, Random.Range(100, 5000), null);
                myGamers[i].SetScore(weeklyScore, Random.Range(100, 5000), null);
                myGamers[i].SetScore(allTimeScore, Random.Range(4000, 10000), null);
            }
        }

        //Create Prefs
        if (GUILayout.Button("Create Prefs", GUILayout.Width(btnWidth)))
        {
            for (int i = 0; i < facebook_ids.Length; i++)
            {
                // CurLevel falls in 10..29 and LevelStars in 100..199; MiniJSON turns the table
                // into a JSON string, for example {"CurLevel":17,"LevelStars":150}, before it is
                // sent.
                Hashtable prefs = new Hashtable() { { "CurLevel", Random.Range(10, 30) }, { "LevelStars", Random.Range(100, 200) } };
                myGamers[i].SetGamePrefs(prefsDesc, MiniJSON.jsonEncode(prefs), null);
            }
        }

        //Create Custom objects
        if (GUILayout.Button("Create Custom objects", GUILayout.Width(btnWidth)))
        {
            for (int i = 0; i < facebook_ids.Length; i++)
            {
                // Every gamer gets the same fixed text under the current objectDesc.
                myGamers[i].SetCustomObject(objectDesc, "Testing custom field", null);
            }
        }

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        // Called last so the buttons above get their clicks first; with no rectangle given, the
        // whole window acts as the drag handle.
        GUI.DragWindow();
    }

    void UpdateWindow_Gamer(int id)
    {
        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        GUILayout.Label("Gamer Index : ");
        gamerIndex = GUILayout.TextField(gamerIndex, GUILayout.Width(100));

        GUILayout.Label("Score : ");
        score = GUILayout.TextField(score, GUILayout.Width(100));

        //Create, load, delete gamers.
        if (GUILayout.Button("Create Gamer", GUILayout.Width(btnWidth)))
        {
            // int.Parse throws FormatException on empty or non-numeric text, and an index outside
            // 0..10 throws IndexOutOfRangeException; the same holds for every other gamerIndex,
            // limit and page parse.
            int index = int.Parse(gamerIndex);
            // Only the chosen slot is replaced, and the other slots keep whatever they held.
            myGamers[index] = new PR_Gamer(names[index], string.Format("{0}@gmail.com", names[index]), facebook_ids[index]);
            myGamers[index].CreateGamer(null);
        }
        if (GUILayout.Button("Load Gamer", GUILayout.Width(btnWidth)))
        {
            int index = int.Parse(gamerIndex);
            myGamers[index] = new PR_Gamer(facebook_ids[index]);
            myGamers[index].LoadGamer(null);
        }
        if (GUILayout.Button("Delete gamer", GUILayout.Width(btnWidth)))
        {
            myGamers[int.Parse(gamerIndex)].DeleteGamer(null);
        }

        if (GUILayout.Button("COUNT", GUILayout.Width(btnWidth)))
        {
            // Uses a parameterless gamer, so counting works even before any slot has been filled.
            PR_Gamer gamerCount = new PR_Gamer();
            gamerCount.Count(null);
        }

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        //Set/reset gamer scores
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        // Acts only on the slot chosen by the gamer index.
        if (GUILayout.Button("Reset", GUILayout.Width(btnWidth)))
            myGamers[int.Parse(gamerIndex)].ResetGamer(null);

        if (GUILayout.Button("Set Daily Scores List", GUILayout.Width(btnWidth)))
        {
            // A fixed ten-value array, so each press sends the same list.
            int[] scores = { 112, 22, 3, 4, 5, 6, 7, 8, 9, 10 };
            myGamers[int.Parse(gamerIndex)].SetScoresArray(dailyScore, scores, null);
        }

        if (GUILayout.Button("Set Weekly Scores List", GUILayout.Width(btnWidth)))
        {
            int[] scores = { 10, 20, 30, 940, 50, 60, 70, 890, 90, 100 };
            myGamers[int.Parse(gamerIndex)].SetScoresArray(weeklyScore, scores, null);
        }

        if (GUILayout.Button("Weekly Friends scores List", GUILayout.Width(btnWidthBig)))
        {
            // Parses limit and page from the score-list window's fields, so invalid text there
            // also stops this button.
            myGamers[int.Parse(gamerIndex)].FriendsScoresArrayList(friendList, weeklyScore, int.Parse(limit), int.Parse(page), null);
        }

        if (GUILayout.Button("Set Daily Score", GUILayout.Width(btnWidth)))
        {
            // Nothing is sent while the score field holds no number.
            int scoreValue;
            // For example "12345" sends 12345, while "12a" or an empty field sends nothing and
            // raises no error.
            if (int.TryParse(score, out scoreValue))
                myGamers[int.Parse(gamerIndex)].SetScore(dailyScore, scoreValue, null);
        }

        if (GUILayout.Button("Set Weekly Score", GUILayout.Width(btnWidth)))
        {
            int scoreValue;
            if (int.TryParse(score, out scoreValue))
                myGamers[int.Parse(gamerIndex)].SetScore(weeklyScore, scoreValue, null);
        }
        if (GUILayout.Button("Get Gamer Score List", GUILayout.Width(btnWidth)))
        {
            myGamers[int.Parse(gamerIndex)].ScoreList(null);
        }
        if (GUILayout.Button("Weekly Friends scores", GUILayout.Width(btnWidthBig)))
        {
            // Takes the same arguments as the list-array variant above, with the weekly board and
            // the shared friend list.
            myGamers[int.Parse(gamerIndex)].FriendsScoreList(friendList, weeklyScore, int.Parse(limit), int.Parse(page), null);
        }

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();


        GUI.DragWindow();
    }

    void UpdateWindow_GlobalScoresList(int id)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        GUILayout.Label("Limit :");
        limit = GUILayout.TextField(limit, GUILayout.Width(50));

        GUILayout.Label("Page:");
        page = GUILayout.TextField(page, GUILayout.Width(50));

        if (GUILayout.Button("Daily Scores List", GUILayout.Width(btnWidth)))
        {
            // A new PR_FBScore is made on each click, so these three buttons need no filled gamer
            // slot.
            PR_FBScore score = new PR_FBScore();
            score.GlobalHighscoreList(dailyScore, int.Parse(limit), int.Parse(page), null);
        }

        if (GUILayout.Button("Weekly scores List", GUILayout.Width(btnWidthBig)))
        {
            PR_FBScore score = new PR_FBScore();
            score.GlobalHighscoreList(weeklyScore, int.Parse(limit), int.Parse(page), null);
        }

        if (GUILayout.Button("AllTime scores List", GUILayout.Width(btnWidth)))
        {
            PR_FBScore score = new PR_FBScore();
            score.GlobalHighscoreList(allTimeScore, int.Parse(limit), int.Parse(page), null);
        }

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUI.DragWindow();
    }
    
    void UpdateWindow_GlobalAndFacebookRanking(int id)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        if (GUILayout.Button("Daily Global Rank", GUILayout.Width(btnWidth)))
        {
            // Global and Facebook ranks use the same board key; the Facebook variant also passes
            // the friend list.
            myGamers[int.Parse(gamerIndex)].GetGlobalRank(dailyScore, null);
        }
        if (GUILayout.Button("Daily Facebook Rank", GUILayout.Width(btnWidth)))
        {
            myGamers[int.Parse(gamerIndex)].GetFacebookRank(dailyScore, friendList, null);
        }
        if (GUILayout.Button("AllTime Global Rank", GUILayout.Width(btnWidth)))
        {
            myGamers[int.Parse(gamerIndex)].GetGlobalRank(allTimeScore, null);
        }
        if (GUILayout.Button("AllTime Facebook Rank", GUILayout.Width(btnWidth)))
        {
            myGamers[int.Parse(gamerIndex)].GetFacebookRank(allTimeScore, friendList, null);
        }

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUI.DragWindow();
    }

    void UpdateWindow_NeighourhoodRanking(int id)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        
        // btnWidth * 1.5f gives 225-pixel buttons in this window and the two below it.
        if (GUILayout.Button("AllTime Global Rank List", GUILayout.Width(btnWidth * 1.5f)))
        {
            myGamers[int.Parse(gamerIndex)].GetGlobalScoresList(allTimeScore, int.Parse(limit), null);
        }
        if (GUILayout.Button("AllTime Facebook Rank List", GUILayout.Width(btnWidth * 1.5f)))
        {
            // Passes the raw friend ID array rather than friendList.
            myGamers[int.Parse(gamerIndex)].GetFacebookScoresList(allTimeScore, strFriendIDs, int.Parse(limit), null);
        }

        if (GUILayout.Button("Start Weekly Challenge", GUILayout.Width(btnWidth * 1.5f)))
        {
            PR_Challenge challenge = new PR_Challenge("weekly_challenge");
            // DateTime.Today is the local date with its time set to midnight, so two presses on
            // the same day send the same start value.
            challenge.StartChallenge(System.DateTime.Today, null);
        }
         // Builds a fresh challenge under the same fixed name, so it reads the challenge the start
         // button addressed.
         if (GUILayout.Button("Get Weekly Challenge", GUILayout.Width(btnWidth * 1.5f)))
        {
            PR_Challenge challenge = new PR_Challenge("weekly_challenge");
            challenge.GetChallengeInfo(null);
        }

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUI.DragWindow();
    }

    void UpdateWindow_GamePrefs(int id)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        // Edits the same prefsDesc that the seed window's Create Prefs uses.
        prefsDesc = GUILayout.TextField(prefsDesc, GUILayout.Width(150));

        if (GUILayout.Button("Set Game Prefs", GUILayout.Width(btnWidth * 1.5f)))
        {
            // Fixed values, unlike the random ones in the seed window, so a Get that follows can
            // be checked against 10 and 63.
            Hashtable prefs = new Hashtable() { { "CurLevel", 10 }, { "LevelStars", 63 } };
            myGamers[int.Parse(gamerIndex)].SetGamePrefs(prefsDesc, MiniJSON.jsonEncode(prefs), null);
        }
        if (GUILayout.Button("Get Game Prefs", GUILayout.Width(btnWidth * 1.5f)))
        {
            myGamers[int.Parse(gamerIndex)].GetGamePrefs(prefsDesc, null);
        }
        if (GUILayout.Button("Gamer Prefs List", GUILayout.Width(btnWidth * 1.5f)))
        {
            myGamers[int.Parse(gamerIndex)].PrefsList(null);
        }


        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUI.DragWindow();
    }

    void UpdateWindow_CustomObject(int id)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        objectDesc = GUILayout.TextField(objectDesc, GUILayout.Width(150));
        // The data is sent as the typed string with no JSON encoding, unlike game prefs.
        objectData = GUILayout.TextField(objectData, GUILayout.Width(250));

        if (GUILayout.Button("Set Custom Object data", GUILayout.Width(btnWidth * 1.5f)))
        {
            myGamers[int.Parse(gamerIndex)].SetCustomObject(objectDesc, objectData, null);
        }
        if (GUILayout.Button("Get Custom Object data", GUILayout.Width(btnWidth * 1.5f)))
        {
            // Reads back the object stored under the current description text.
            myGamers[int.Parse(gamerIndex)].GetCustomObject(objectDesc, null);
        }
        if (GUILayout.Button("Gamer Objects List", GUILayout.Width(btnWidth * 1.5f)))
        {
            myGamers[int.Parse(gamerIndex)].CustomObjectsList(null);
        }


        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUI.DragWindow();
    }

    void UpdateWindow_Results(int id)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        // Clearing empties only the shared display string and sends no API call.
        if (GUILayout.Button("Clear"))
        {
            PR_Config.Results = string.Empty;
        }

        scrollPos = GUILayout.BeginScrollView(scrollPos);
        // A fixed 1000x550 label gives the scroll view its content area while the window itself
        // stays movable.
        GUILayout.Label(PR_Config.Results, GUILayout.Width(1000), GUILayout.Height(550));
        GUILayout.EndScrollView();

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUI.DragWindow();
    }
}
