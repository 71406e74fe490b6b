/*
 * Test screen for the social workflow. It shows the profile and gamer data held in static
 * PR_Facebook fields and lets the user post daily, weekly and all-time scores, request ranks and
 * compare friends' scores. Requests go out from button presses in OnGUI. Their answers come back
 * later through the rank callbacks and the fbSortedScoreEvent override, which store results that
 * the next OnGUI pass draws and append them to the shared PR_Config.Results log. Start must run
 * first, because it initialises AldaRex and creates the list that the sorted-score event refills.
 */
using UnityEngine;
using NorlaNo;

using System.Collections; // for ArraryList;

public class PR_Menu_FacebookWorkFlow : PR_Object { // added for PlayRivals

    private bool bLoggingIn;
    private double globalRanking;
    private double facebookRanking;
    /// <summary>
    /// Refilled on each sorted-score event and then handed to PR_Facebook.sortedChallengeScores as
    /// the same object, not a copy.
    /// </summary>
    private ArrayList sortedScoreList;

    private string pictureURL = "http://media.example/images/GameLogo.png";

    private string dailyScore = "daily_score";
    private string weeklyScore = "weekly_score";
    private string allTimeScore = "alltime_score";

    /// <summary>
    /// Starting text of the three score fields; they stay strings so the user can type freely, and
    /// are parsed only when a Set button is pressed.
    /// </summary>
    private string dailyScoreData = "4783";
    private string weeklyScoreData = "36835";
    private string allTimeScoreData = "78612";	
		
	void Start()
	{
		AldaRex.Initialise (); // added for PlayRivals
		AldaRex.GetGamerInfo(true); // added for PlayRivals

        sortedScoreList = new ArrayList(); // added for PlayRivals
	}
	
	void OnGUI() {

        // Left column, 300 by 600 pixels; each Begin call in OnGUI must be matched by its End
        // before it returns, or Unity reports a layout error.
        GUILayout.BeginArea(new Rect(10, 10, 300, 600));		

        // Display profile
        if (PR_Facebook.fbProfile != null)
        {
            GUILayout.Label("ID : " + PR_Facebook.fbProfile.id);
            GUILayout.Label("Name : " + PR_Facebook.fbProfile.name);
            GUILayout.Label("Email : " + PR_Facebook.fbProfile.email);
        }

        // Display profile picture
        if (PR_Facebook.profilePicture != null)
        {
            GUILayout.Label(PR_Facebook.profilePicture);
        }

        // Display Gamer info
        if (PR_Facebook.prGamer != null)
        {
            GUILayout.Label("ID : " + PR_Facebook.prGamer.ID);
            GUILayout.Label("PR_Facebook ID : " + PR_Facebook.prGamer.FacebookID);
            GUILayout.Label("Name : " + PR_Facebook.prGamer.Name);
            GUILayout.Label("Email : " + PR_Facebook.prGamer.Email);
        }

        // Get Gamer information
        if (GUILayout.Button("Get Gamer Info"))
        {
            AldaRex.GetGamerInfo(true);
        }

		GUILayout.BeginHorizontal();
		
		// The text field returns the edited text on each pass, so it must be stored back here or
		// the typing would be lost.
		dailyScoreData = GUILayout.TextField(dailyScoreData,GUILayout.Width(150f));
		
		// Set a score to a daily leaderboard
		
		if (GUILayout.Button("Set daily score"))
		{
			// 'null' is the callback function object -> null means function back (i.e. no function callback)
			// Nothing is sent before the gamer has loaded or while the field holds no number.
			int scoreValue;
			if (PR_Facebook.prGamer != null && int.TryParse(dailyScoreData, out scoreValue))
				PR_Facebook.prGamer.SetScore(dailyScore, scoreValue, null);
		}	

		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		
		weeklyScoreData = GUILayout.TextField(weeklyScoreData,GUILayout.Width(150f));
	    
		// Set a score to a weekly leaderboard
		
		if (GUILayout.Button("Set weekly score"))
		{
			int scoreValue;
			if (PR_Facebook.prGamer != null && int.TryParse(weeklyScoreData, out scoreValue))
				PR_Facebook.prGamer.SetScore(weeklyScore, scoreValue, null);
		}		
		
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		
		allTimeScoreData =  GUILayout.TextField(allTimeScoreData,GUILayout.Width(150f));
		
		// Set a score to a all time leaderboard
		if (GUILayout.Button("Set All Time score"))
		{
			int scoreValue;
			if (PR_Facebook.prGamer != null && int.TryParse(allTimeScoreData, out scoreValue))
				PR_Facebook.prGamer.SetScore(allTimeScore, scoreValue, null);
		}	

		GUILayout.EndHorizontal();
        
        // Ranking
        if (GUILayout.Button("Get Global Rank"))
        {
            // Global rank reads the all-time board. The result arrives later in
            // CallbackGlobalRank. It needs the gamer loaded first.
            if (PR_Facebook.prGamer != null)
                PR_Facebook.prGamer.GetGlobalRank(allTimeScore, CallbackGlobalRank);
        }

        if (GUILayout.Button("Get Facebook Weekly Rank"))
        {
            // The friends rank reads the weekly board, limited to the installed friends' IDs. It
            // needs the friends list and the gamer loaded first.
            if (PR_Facebook.fbInstalledFriendsList != null && PR_Facebook.prGamer != null)
                PR_Facebook.prGamer.GetFacebookRank(weeklyScore, PR_Facebook.GetFriendsIDList(), CallbackFacebookRank);
            else
                print("Friend list not loaded.. Refresh the gamer profile");
        }

		// Compare Daily Score
		if (GUILayout.Button("Compare daily score"))
		{
			// Four fixed friend IDs are copied into the ArrayList passed to CompareFriendsScore;
			// the two compare buttons differ only in the board key.
			string[] tempFriends = new string[] {"655231","655233","655234","655241",};
			ArrayList friends  = new ArrayList();
			foreach(string id in tempFriends)
			{
				friends.Add(id);
			}
			PR_Facebook.CompareFriendsScore (dailyScore,friends);
		}
		// Compare Weekly Score
		if (GUILayout.Button("Compare weekly score"))
		{
			string[] tempFriends = new string[] {"655231","655233","655234","655241",};
			ArrayList friends  = new ArrayList();
			foreach(string id in tempFriends)
			{
				friends.Add(id);
			}
			PR_Facebook.CompareFriendsScore (weeklyScore,friends);
		}

        if (GUILayout.Button("Logout"))
        {
            AldaRex.LogoutFacebook();
        }


        if (GUILayout.Button("Go Back to Main Menu"))
        {
            // Loads the main menu scene by name; that scene must be in the build, and the switch
            // destroys this object.
            Application.LoadLevel("PR_Menu_Main");
        }
        
        GUILayout.EndArea();

        // Display Utility
        GUILayout.BeginArea(new Rect(320, 10, 600, 500));

        // Both values show 0 until their callback has stored a result.
        GUILayout.BeginHorizontal();

        GUILayout.Label("Global Ranking : " + globalRanking);
        GUILayout.Label("Facebook Weekly Ranking : " + facebookRanking);

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        if (GUILayout.Button("Clear", GUILayout.Width(150)))
        {
            // Empties the log that every test screen showing PR_Config.Results shares, not just
            // this one.
            PR_Config.Results = string.Empty;
        }
        
		if (GUILayout.Button("Get Installed Friends list", GUILayout.Width(150)))
		{
			PR_FBFriend friend = new PR_FBFriend ();
			friend.GetInstalledFriendsList(null);
		}

        // Both requests target "me" with a null callback, so this screen does not react to their
        // outcome.
        if (GUILayout.Button("Test Brag"))
            AldaRex.BragMessage("me", "Test", "Title Test", "Message description test", "http://playrivals.com", pictureURL, "Hello Message", null);

        if (GUILayout.Button("Share screenshot"))
            PR_Utility.instance.ShareScreenshotOnWall("me", "This is a screenshot test", null);

        GUILayout.EndHorizontal();

        // The returned text is discarded, so edits in the log never persist.
        GUILayout.TextArea(PR_Config.Results, GUILayout.Width(500), GUILayout.Height(400));

		// Debug time remaining for challenge
		GUILayout.BeginHorizontal();
		GUILayout.Label("Time to challenge Ending : ");
		
		string remainingTime = "6 days 5 hours and 2 seconds";
		if (PR_Facebook.prChallenge != null) {
			// A challenge ends seven days after StartedAt, and the span is that end minus the
			// current UTC time. With 1 day 2 hours 3 minutes 4 seconds left it shows "1days ...
			// 2:3:4", with no zero padding, and after the end the parts turn negative.
			System.DateTime EndChallengeDate = PR_Facebook.prChallenge.StartedAt.AddDays(7);
			System.DateTime utcTime = System.DateTime.UtcNow;
		
			System.TimeSpan timeSpan = EndChallengeDate -utcTime;
		
			remainingTime = string.Format("{0}days ... {1}:{2}:{3}", timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			
		}
		
		GUILayout.Label(remainingTime);
		
		GUILayout.EndHorizontal();
		// Field to test challenge weeks
		GUILayout.BeginHorizontal();
		GUILayout.Label("Challenge Weeks : ");
		string challengeWeeks = "0";
		if (PR_Facebook.prChallenge != null) {
			// Week index for the local current time; it stays "0" while no challenge is loaded.
			challengeWeeks = PR_Facebook.prChallenge.GetChallegeWeeks(System.DateTime.Now).ToString();
		}
		
		GUILayout.Label(challengeWeeks);
		
		GUILayout.EndHorizontal();
        GUILayout.EndArea();
	}



    /// <summary>
    /// Runs when the global rank request returns. On success it decodes the JSON body, reads "rank"
    /// through PR_Utility.ParseDouble, and keeps the result for the label and the log. On an error
    /// nothing changes, and it returns 0 in every case.
    /// </summary>
    int CallbackGlobalRank(WWW www)
    {
        if (www.error == null)
        {
            Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(www.text);
                      
            globalRanking = PR_Utility.ParseDouble(hashtable, "rank");
            PR_Config.Results += ("\nGlobal Ranking : " + globalRanking);
            Debug.Log(www.text);
        }

        return 0;
    }
    

    /// <summary>
    /// Same steps as CallbackGlobalRank, storing the friends' weekly rank in facebookRanking.
    /// </summary>
    int CallbackFacebookRank(WWW www)
    {
        if (www.error == null)
        {
            Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(www.text);
            
            facebookRanking = PR_Utility.ParseDouble(hashtable, "rank");
            PR_Config.Results += ("\nFacebook Ranking : " + facebookRanking);
            Debug.Log(www.text);
        }
        return 0;
    }

    /// <summary>
    /// Rebuilds the sorted challenge list. A score whose UpdatedAt falls in an earlier challenge
    /// week is set to zero but kept: with the current week 3 and a score from week 2, its ScoreData
    /// becomes 0. This needs a loaded prChallenge, and needs Start to have created sortedScoreList.
    /// </summary>
    protected override void fbSortedScoreEvent(ArrayList scoreList)
    {
		// Override it in subclass method.. so parent doesn't need to implement the method..
        Debug.Log("Sorted score list retrieved");

		int currentWeeks = PR_Facebook.prChallenge.GetChallegeWeeks(System.DateTime.Now);
		
		// if it is current week, the scores will be displayed as recorded otherwise zero.
		sortedScoreList.Clear();
		PR_Config.Results += "\nFriend's score list";
		foreach(PR_FBScore score in scoreList)
		{
			string result = score.GamerName + " : " + score.ScoreData;
		
			int scoreWeek = PR_Facebook.prChallenge.GetChallegeWeeks(score.UpdatedAt);
			
			if(currentWeeks > scoreWeek)
			{
				// This writes to the score object itself, so the caller's list sees the zero too.
				score.ScoreData = 0;
				result = score.GamerName + " : " + score.ScoreData;
			}
			
			sortedScoreList.Add(score);
		}		
		// SortByScoreHelper sets the order that both the log and the shared list show.
		sortedScoreList.Sort(new SortByScoreHelper());
		
		if(PR_Facebook.sortedChallengeScores == null)
			PR_Facebook.sortedChallengeScores = new ArrayList();
		
		// The shared field now points at this same list, so the Clear at the next event also
		// empties it before the refill.
		PR_Facebook.sortedChallengeScores = sortedScoreList;

		PR_Config.Results += "\nSorting the weekly scores.";
		foreach(PR_FBScore score in sortedScoreList)
		{
			string result = score.GamerName + " : " + score.ScoreData;
			
			PR_Config.Results += "\n" + result;
		}
    }
}
