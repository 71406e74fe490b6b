/*
 * Unity test menu for Facebook features, drawn with immediate-mode GUI. Start initialises AldaRex
 * and creates requestsList. Left-hand buttons then call AldaRex, or build story URLs through
 * PR_Connector and post them to Graph API action endpoints. Get App Requests hands
 * CallbackRequests to AldaRex; the callback refills requestsList, and every OnGUI pass redraws it
 * in the right-hand scroll area.
 */
using UnityEngine;
using System.Collections;

using NorlaNo;

public class PR_Menu_FacebookDialogs : PR_Object {

	/// <summary>
	/// Holds PR_FacebookRequest entries; CallbackRequests rebuilds its contents and OnGUI
	/// enumerates it on each pass.
	/// </summary>
	private ArrayList requestsList;

	private float btnHeight = 60;
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// The text area edits this value, and the post dialog and app request calls send it.
	/// </summary>
	private string strMessage = "I am using PlayRivals API for mobile facebook data backend and it's really cool.";
	
	private void Start() {
		
		AldaRex.Initialise ();
		// Created here so the foreach in OnGUI has a list to enumerate before any fetch completes.
		requestsList = new ArrayList();
	}

	void OnGUI() {

		// menu
		GUILayout.BeginArea (new Rect (10, 10, 400, 800));
		if(GUILayout.Button("Get Gamer Info", GUILayout.Height (btnHeight))) {
			AldaRex.GetGamerInfo(true);
		}

		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Message : ", GUILayout.Width(100));
		// Assigning the returned text back keeps the user's edits from one GUI pass to the next.
		strMessage = GUILayout.TextArea (strMessage, GUILayout.Width (500), GUILayout.Height (100));
		GUILayout.EndHorizontal ();

		if(GUILayout.Button("Post Dialog Test", GUILayout.Height (btnHeight))) {
			string imageUrl = "http://images.example/sample-game/GameLogo.png";
			AldaRex.FacebookPostDialog("123456789", "Dialog Test", "Dialog Caption", "This is a test post dialog message", "http://game-portal.example", imageUrl, strMessage );
		}
		
		if(GUILayout.Button("Send App Request", GUILayout.Height (btnHeight))) {
			AldaRex.SendAppRequest("123456789", strMessage);
		}

		if(GUILayout.Button("Send App Requests to friends", GUILayout.Height (btnHeight))) {
			AldaRex.SendAppRequestToFriends (strMessage);
		}

		if(GUILayout.Button("Get App Requests", GUILayout.Height (btnHeight))) {
			// The result comes back later through CallbackRequests, not from this call.
			AldaRex.GetAppRequests (CallbackRequests);
		}

		if(GUILayout.Button("Publish Story", GUILayout.Height (btnHeight))) {
		}

		if(GUILayout.Button("Give Life", GUILayout.Height (btnHeight))) {

			// Create story action url
			Hashtable dataStory = new Hashtable();
			dataStory.Add("prefix", "candy-pop");
			dataStory.Add("fb_app_id", PR_Config.FBAppID);
			dataStory.Add("type", "candy-pop:life");
			dataStory.Add("title", "A  precious Life");
			// The story URL built from dataStory becomes the "life" value sent with the access
			// token to the "gave" action endpoint.
			string lifeStoryGave = PR_Connector.Instance.GetFBStoryURL ("fb_story", dataStory);

			string urlGaveLife = "https://graph.facebook.com/me/candy-pop:gave";
			Hashtable hashData = new Hashtable ();
			hashData.Add ("access_token", PR_Config.FBAccessToken);
			hashData.Add ("life", lifeStoryGave);
			PR_Connector.Instance.HttpPostWithUrl (urlGaveLife, hashData, null); 
		}
		
		if(GUILayout.Button("Receive Life", GUILayout.Height (btnHeight))) {

			// Create story action url
			Hashtable dataStory = new Hashtable();
			dataStory.Add("prefix", "candy-pop");
			dataStory.Add("fb_app_id", PR_Config.FBAppID);
			dataStory.Add("type", "candy-pop:life");
			dataStory.Add("title", "A precious heart that can be used in Candy Pop game.");
			// Same steps as Give Life, but with another title and the "received" endpoint.
			string storyAddress = PR_Connector.Instance.GetFBStoryURL ("fb_story", dataStory);

			string urlReceiveLife = "https://graph.facebook.com/me/candy-pop:received";
			Hashtable hashData = new Hashtable ();
			hashData.Add ("access_token", PR_Config.FBAccessToken);
			hashData.Add ("life", storyAddress);
			PR_Connector.Instance.HttpPostWithUrl (urlReceiveLife, hashData, null); 
		}
		
		GUILayout.Space (40);
		if(GUILayout.Button("Go Back", GUILayout.Height (btnHeight))) {
			Application.LoadLevel ("PR_Menu_Main");
		} 
		GUILayout.EndArea ();

		// requests list
		GUILayout.BeginArea (new Rect (420, 10, 600, 500));
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Width(600), GUILayout.Height (500) );
		foreach ( PR_FacebookRequest req in requestsList ) {

			GUILayout.BeginHorizontal();
			GUILayout.Box (req.app_name );
			GUILayout.TextArea (req.message, GUILayout.Width (200), GUILayout.Height(60));
			if ( GUILayout.Button("Accept") ) {
				// Accept removes nothing from requestsList here; the entry stays until the next
				// successful fetch rebuilds the list.
				req.DeleteAppRequest();
			}
			GUILayout.EndHorizontal();
		}
		GUILayout.EndScrollView ();
		GUILayout.EndArea ();
	}

	/// <summary>
	/// On success, replaces requestsList with one PR_FacebookRequest per element of the JSON "data"
	/// array. On error, it logs and leaves the list as it was. It returns 0 in both cases.
	/// </summary>
	private int CallbackRequests(WWW www) {
		
		if(www.error == null) {

			// Clearing first stops repeated fetches from piling up duplicate entries.
			requestsList.Clear ();
			Hashtable responseData = (Hashtable)MiniJSON.jsonDecode(www.text);
			
			// Expects a JSON object whose "data" is an array of objects; any other shape makes
			// these casts fail.
			ArrayList items = (ArrayList)responseData["data"];
			foreach(Hashtable item in items) {
				PR_FacebookRequest req = new PR_FacebookRequest();
				req.SetData (item);
				requestsList.Add (req);
			}
			
			Debug.Log(www.text);
			
		} else {
			Debug.Log(www.error);	
		}
		
		return 0;
	}
}
