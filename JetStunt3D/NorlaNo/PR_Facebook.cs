/*
 * Loads a player's social profile in stages and reports when every stage has finished. A full load
 * fetches the Facebook user, and that callback starts the gamer-record and installed-friends
 * requests. The friends callback then starts the profile-picture download, while an optional
 * weekly-challenge request runs alongside. Each successful callback calls CheckForProfileComplete,
 * which counts toward numRequests and raises fbProfileSucceedEvent once the target is reached. A
 * failure raises fbProfileFailedEvent without advancing the count, so that load never reports
 * success; the loaded profile, gamer, friends and scores sit in static fields that other classes
 * read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace NorlaNo
{
	public class PR_Facebook
	{
		/// <summary>
		/// Assigned by CallbackFBUserInfo; the gamer and friends requests read its name, email, id
		/// and picture, so it must be loaded before either of them runs.
		/// </summary>
		public static PR_FBProfile fbProfile = null;
		/// <summary>
		/// Friends from the installed-friends response, with the player appended last; it is
		/// replaced by a new list on every successful response, even one whose body carries an
		/// error key.
		/// </summary>
		public static ArrayList fbInstalledFriendsList;
		/// <summary>
		/// Scores from the most recent CompareFriendsScore response, rebuilt on each successful
		/// call.
		/// </summary>
		public static ArrayList fbSortedScoresList;
		public static Texture2D profilePicture;
		public static PR_Gamer prGamer;
		public static PR_Challenge prChallenge;
		public static ArrayList sortedChallengeScores;
		
		/// <summary>
		/// Description passed to the last score comparison; both comparison methods overwrite it.
		/// </summary>
		private static string scoreDesc;
		
		public static event Action<string> noInternetConnectionEvent;
        public static event Action<string> connectionFailedEvent;
        public static event Action<string> fbProfileSucceedEvent;
        public static event Action<string> fbProfileFailedEvent;
        public static event Action<ArrayList> fbSortedScoreEvent;
        
		/// <summary>
		/// numRequests is how many successful callbacks a load expects and curRequests counts them;
		/// both are set when a load starts, and curRequests goes back to zero once the target is
		/// met.
		/// </summary>
		private static int numRequests = 0;
		private static int curRequests = 0;
		
		public static void LoadAldaRexProfile()
		{
			// Four expected completions: Facebook user, gamer record, friends list and profile
			// picture. A configured weekly challenge adds a fifth.
			numRequests = 4;
			curRequests = 0;
			
			//If challenges are enabled then we have to ind challenge info
			if(PR_Config.WeeklyChallenge != string.Empty)
			{
				++numRequests;
				LoadChallengeInfo();
			}
			// Only the user-info request starts here, because the gamer and friends requests need
			// the profile it loads and are chained from its callback.
			LoadFBUserInfo();
		}
		
		/// <summary>
		/// Reloads the friends list and picture for a Facebook profile that is already loaded, and
		/// also the gamer record and challenge when no gamer is held yet. fbProfile must already be
		/// set, since LoadPRGamerInfo reads it.
		/// </summary>
		public static void LoadAldaRexPartialProfile()
		{
			numRequests = 3;
			curRequests = 0;
			if(prGamer == null)
			{
				LoadPRGamerInfo();
				if(PR_Config.WeeklyChallenge != string.Empty)
				{
					++numRequests;
					LoadChallengeInfo();
				}
			}
			else
			{
				// With a gamer already held, only the friends list and picture remain, so the
				// target drops to two and the challenge is not requested.
				numRequests = 2;
			}
			
			LoadInstalledFriends();
		}
		
		/// <summary>
		/// Builds a Graph picture URL for the given ID with the configured access token, and bLarge
		/// adds type=large; the caller's callback receives the download.
		/// </summary>
		public static void DownloadFriendPicture(string fbID, bool bLarge=true, Func<WWW, int> callbackFunction=null)
		{
			string pictureURL = string.Empty;
			if(bLarge)
			{
				pictureURL = string.Format("https://graph.facebook.com/{0}/picture?type=large&access_token={1}", fbID.ToString(), PR_Config.FBAccessToken);
			}
			else
			{
				pictureURL = string.Format("https://graph.facebook.com/{0}/picture?access_token={1}", fbID.ToString(), PR_Config.FBAccessToken);
			}
			
			PR_Connector.Instance.DownloadProfilePicture(pictureURL, callbackFunction);
		}
		
		private static void CheckForProfileComplete()
		{
			// Example: a full load with a challenge sets numRequests to 5, and the fifth
			// successful callback meets the target. It then resets the counter for the next load,
			// reports success and, when push is enabled, registers the device.
			curRequests ++;
			if(curRequests >= numRequests)
			{
				curRequests = 0;
				Debug.Log("All the profile successfully loaded");
				//Report
				FBProfileSucceed("Profile loading completed");
				if(PR_Config.EnablePush)
				{
					AldaRex_Push.RegisterDevice(PR_Config.AndroidGCMID);
				}
			}
		}
		
		/* COMMUNICATION WITH PS and FB */
		private static void LoadFBUserInfo()
		{
			// CallbackFBUserInfo replaces the static fbProfile with its own instance, so this
			// local object only issues the request.
			PR_FBProfile fbProfile = new PR_FBProfile();
			fbProfile.LoadUserInfo(CallbackFBUserInfo);
		}
		
		private static void LoadPRGamerInfo()
		{
			// Reads the static fbProfile, so a Facebook profile must already be loaded; a gamer
			// that does not exist yet is created in the callback.
			PR_Gamer gamer = new PR_Gamer(PR_Facebook.fbProfile.name, PR_Facebook.fbProfile.email, PR_Facebook.fbProfile.id);
			gamer.LoadGamer(CallbackPRGamerInfo);
		}
		
		private static void LoadInstalledFriends()
		{
			PR_FBFriend fbFriends = new PR_FBFriend();
			fbFriends.GetInstalledFriendsList(CallbackInstalledFriendsList);
		}

		private static void LoadChallengeInfo()
		{
			PR_Challenge challenge = new PR_Challenge(PR_Config.weeklyChallenge);
			challenge.GetChallengeInfo(CallbackChallengeInfo);
		}

		private static void DownloadProfilePicture()
		{
			// Logs only the text before the first '?', which keeps the query string out of the
			// log.
			Debug.Log("Picture URL" + fbProfile.picture.Split('?')[0]);
			PR_Connector.Instance.DownloadProfilePicture(fbProfile.picture, CallbackProfilePicture);
		}
		
		/// <summary>
		/// Sends the friend IDs, plus any testData IDs, to the gamer's score query; the result
		/// arrives in CallbackFriendScoresList and is passed on through fbSortedScoreEvent. If the
		/// friends list or the gamer is not loaded, nothing is sent and only a warning is logged.
		/// </summary>
		public static void CompareFriendsScore(string desc, ArrayList testData=null)
		{
			scoreDesc = desc;
			if(fbInstalledFriendsList != null)
			{
				// Not null here, since the friends list was checked just above, and it includes
				// the player's own ID.
				ArrayList friendsIDList = GetFriendsIDList();
				if(testData != null)
				{
					foreach(string fbUserID in testData)
					{
						friendsIDList.Add(fbUserID); 	
					}
				}
				//Retrieve scores from PR server for the friend ID and the current profile ID
				if(prGamer != null)
				{
					prGamer.FriendsScoreList(friendsIDList, scoreDesc, 50, 1, CallbackFriendScoresList);
				}
				else
				{
					Debug.LogWarning("Gamer not loaded");
				}
			}
			else
			{
				Debug.LogWarning("Friend list not loaded");
			}
		}
		
		/// <summary>
		/// Sends the same request as CompareFriendsScore, but the response goes to the caller's
		/// callback and fbSortedScoresList is left unchanged.
		/// </summary>
		public static void CompareFriendsScoresList(string desc, ArrayList testData=null, Func<WWW, int> callbackFunction=null)
		{
			scoreDesc = desc;
			if(fbInstalledFriendsList != null)
			{
				ArrayList friendsIDList = GetFriendsIDList();
				if(testData != null)
				{
					foreach(string fbUserID in testData)
					{
						friendsIDList.Add(fbUserID); 	
					}
				}
				//Retrieve scores from PR server for the friend ID and the current profile ID
				if(prGamer != null)
				{
					prGamer.FriendsScoresArrayList(friendsIDList, scoreDesc, 50, 1, callbackFunction);
				}
				else
				{
					Debug.LogWarning("Gamer not loaded");
				}
			}
			else
			{
				Debug.LogWarning("Friend list not loaded");
			}
		}
		
		/// <summary>
		/// Returns a new list of friend uids in list order, or null with a warning when the friends
		/// list is not loaded.
		/// </summary>
		public static ArrayList GetFriendsIDList()
		{
			ArrayList userIdList = new ArrayList();
			if(fbInstalledFriendsList != null)
			{
				foreach(PR_FBFriend fbFriend in fbInstalledFriendsList)
				{
					userIdList.Add(fbFriend.uid);	
				}
				return userIdList;
			}
			else
			{
				Debug.LogWarning("Friend list not loaded");
				return null;
			}	
		}
		
		/*--------------------------REPORTING---------------------------*/
		//No Internet Connection
		public static void NoInternetConnection(string message)
		{
			// Invoking an event that has no subscribers would throw, so each reporting method
			// checks for null first.
			if(noInternetConnectionEvent != null)
            {
                noInternetConnectionEvent(message);
            }
		}
		
		//Connection failed to communicate with the PR server
		public static void ConnectionFailed(string message)
		{
			
			if(connectionFailedEvent != null)
            {
                connectionFailedEvent(message);
            }
		}
		
		//Profile succeed
		public static void FBProfileSucceed(string message)
		{
			if(fbProfileSucceedEvent != null)
            {
                fbProfileSucceedEvent(message);
            }
		}
		
		//Profile failed
		public static void FBProfileFailed(string message)
		{
			if(fbProfileFailedEvent != null)
            {
                fbProfileFailedEvent(message);
            }
		}
		
		//Score sorted successfully
		private static void FBScoreSortedSucceed(ArrayList list)
		{
            if(fbSortedScoreEvent != null)
            {
                fbSortedScoreEvent(list);
            }
		}
		
		//Score couldn't be sorted
		private static void FBScoreSortedFailed(ArrayList list)
		{
            if(fbSortedScoreEvent != null)
            {
                fbSortedScoreEvent(list);
            }
		}
		
		/*---------------------------CALLBACKS----------------------------*/
		private static int CallbackFBUserInfo(WWW www)
		{
			// The static profile is replaced before the error check, so a failed load leaves an
			// empty profile in place.
			fbProfile = new PR_FBProfile();
			if(www.error == null)
			{
				Debug.Log("Facebook profile loaded");
				fbProfile.SetData((Hashtable)MiniJSON.jsonDecode(www.text));
				// Counts the user-info stage, then starts the two requests that depend on the
				// profile.
				CheckForProfileComplete();
				LoadPRGamerInfo();
				LoadInstalledFriends();
				
			}
			else
			{
				FBProfileFailed("Failed to load facebook profile " + www.error);
				Debug.LogWarning(www.error);
			}
			return 0;
		}
		
		private static int CallbackChallengeInfo(WWW www)
		{
			if(www.error == null)
			{
				Hashtable result = (Hashtable) MiniJSON.jsonDecode(www.text);
				// A response with a message key is treated as no challenge: prChallenge is not
				// set, but the stage still counts as done.
				if(result["message"] == null)
				{
					prChallenge = new PR_Challenge();
					prChallenge.SetData((Hashtable)MiniJSON.jsonDecode (www.text), false);
				}
				CheckForProfileComplete();
			}
			else
			{
				FBProfileFailed("Failed to load Gamer Profile " + www.error);
				Debug.Log(www.error);
			}
			return 0;
		}

		private static int CallbackPRGamerInfo(WWW www)
		{
			if(www.error == null)
			{
				Hashtable result = (Hashtable) MiniJSON.jsonDecode(www.text);
				// No message key means the gamer exists and is loaded. A message containing "Gamer
				// doesn't exist" starts creation, and the create callback counts the stage
				// instead; any other message fails the load.
				if(result["message"] == null)
				{
					Debug.Log("PR Gamer loaded : "+www.text);
					prGamer = new PR_Gamer();
					prGamer.SetData((Hashtable)MiniJSON.jsonDecode (www.text), false);
					
					CheckForProfileComplete();
				}
				//Create a new gamer profile
				else if(result["message"].ToString().Contains("Gamer doesn't exist"))
				{
					prGamer = new PR_Gamer(PR_Facebook.fbProfile.name, PR_Facebook.fbProfile.email, PR_Facebook.fbProfile.id);
					prGamer.CreateGamer(CallbackCreateGamer);
				}
				else
				{
					FBProfileFailed("Failed to load Gamer Profile " + result["message"]);
					Debug.Log(www.text);
				}
			}
			else
			{
				FBProfileFailed("Failed to load Gamer Profile " + www.error);
				Debug.Log(www.error);
			}
			return 0;
		}
		
		/// <summary>
		/// Completes the gamer stage after creation; a message key in the response fails the load
		/// without counting the stage.
		/// </summary>
		private static int CallbackCreateGamer(WWW www)
		{
			if(www.error == null)
			{
				Hashtable result = (Hashtable) MiniJSON.jsonDecode(www.text);
				if(result["message"] == null)
				{
					Debug.Log("PR Gamer Created : "+www.text);
					prGamer = new PR_Gamer();
					prGamer.SetData((Hashtable)MiniJSON.jsonDecode (www.text), false);
					//Complete all the requests
					CheckForProfileComplete();
				}
				else
				{
					FBProfileFailed("Failed to Create new Gamer Profile " + www.error);
					Debug.Log(www.error);		
				}
			}
			else
			{
				FBProfileFailed("Failed to Create new Gamer Profile " + www.error);
				Debug.Log(www.error);
			}
			return 0;
		}
		
		private static int CallbackInstalledFriendsList(WWW www)
		{
			if(www.error == null)
			{
				// Reset before the error check, so an error response leaves an empty but non-null
				// list.
				fbInstalledFriendsList = new ArrayList();
				
				// An error object in the decoded body is treated as an invalid access token. The
				// plugin manager is notified, the load fails and the stage is not counted.
				Hashtable fbfriendsJSONObject = (Hashtable) MiniJSON.jsonDecode(www.text);
				
				//Check for any errors
				if(fbfriendsJSONObject["error"] != null)
				{
					
					//Invalid Access token log the user out and log in again to the facebook
                    PR_PluginsManager.Instance.InvalidAccessTokenEvent();
					FBProfileFailed("Failed to load Friend List" + www.error);
					Debug.Log(www.text);
					return 0;
				}
				
				Debug.Log("Friends list : " + www.text);
				
				ArrayList data = (ArrayList) fbfriendsJSONObject["data"];
				
				// Each entry of the data array becomes a PR_FBFriend, kept in response order.
				foreach(Hashtable fbFriendObject in data)
				{
					PR_FBFriend friend = new PR_FBFriend();
					friend.SetData(fbFriendObject, false);
					fbInstalledFriendsList.Add(friend);
				}
				//Add the player too in the list
				PR_FBFriend player = new PR_FBFriend(PR_Facebook.fbProfile.id, PR_Facebook.fbProfile.name, PR_Facebook.fbProfile.picture);
				fbInstalledFriendsList.Add(player);
				
				// The picture is requested here only, once per full or partial load.
				DownloadProfilePicture();
				
				// Counts the friends stage; the picture stage is counted separately in
				// CallbackProfilePicture.
				CheckForProfileComplete();
			}
			else
			{
				FBProfileFailed("Failed to load Friend List" + www.error);
				Debug.Log(www.error);
			}
			return 0;
		}
		
		private static int CallbackProfilePicture(WWW www)
		{
			if(www.error == null)
			{
				// Keeps the downloaded texture for the game to use and counts the picture stage.
				profilePicture = www.texture;
				CheckForProfileComplete();
			}
			else
			{
				FBProfileFailed("Failed to load Profile Picture" + www.error);
				Debug.Log(www.error);
			}
			return 0;
		}
		
		private static int CallbackFriendScoresList(WWW www)
		{
			if(www.error == null)
			{
				fbSortedScoresList = new ArrayList();
				fbSortedScoresList.Clear();
				
				Debug.Log(www.text);
				
				// A body that does not decode to a JSON array, such as an error object, is
				// reported through the success path as an empty list.
				if(!(MiniJSON.jsonDecode(www.text) is ArrayList))
				{
					FBScoreSortedSucceed(fbSortedScoresList);
					return 0;
				}
				
				ArrayList scoresList = (ArrayList)MiniJSON.jsonDecode(www.text);
					
				// Each array element becomes a PR_FBScore in server order; score details are
				// logged only outside release builds.
				foreach(Hashtable obj in scoresList)
				{
					PR_FBScore score = new PR_FBScore();
					score.SetData(obj);
					fbSortedScoresList.Add(score);
					
					if(!PR_Config.bReleaseVersion)
					{
						Debug.Log(score.GamerName + " : " +score.FacebookID + " : " + score.ScoreData);
					}
				}
				//Successfully sorted list report to the game
				FBScoreSortedSucceed(fbSortedScoresList);
				
			}
			else
			{
				// Network errors go to connectionFailedEvent, so score subscribers receive no
				// event for this call.
				ConnectionFailed(www.error);
			}
			return 0;
		}
	}
}
