/*
 * Holds one player's identity fields and builds one server request per operation on that player,
 * covering existence checks, creation, deletion, scores, score arrays, preference data, custom
 * objects, ranks and leaderboards. Every public request method puts PR_Config.AppKey into a
 * Hashtable, usually with PR_Config.GameID, and adds the gamer fields its endpoint needs. It then
 * passes a path, that table and a Func<WWW,int> callback to the inherited Get, Post, Delete or
 * List. A caller's callback replaces the class's own. Most of the private default callbacks log
 * the reply when PR_Config.bReleaseVersion is false and append its text to the shared string
 * PR_Config.Results. Only the callbacks for CreateGamer and LoadGamer call SetData, which fills ID
 * and ResourceKey, and the methods that need those fields stop with a log message until they are
 * set.
 */
using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// The identity fields declared here sit beside FacebookID, ResourceKey, ID, CreatedAt and
	/// UpdatedAt, which are not declared in this class and are reached through this; the request
	/// methods read from both sets.
	/// </summary>
	public class PR_Gamer : PR_Resource
	{
		/// <summary>
		/// Leaves every string field declared here at string.Empty through its initializer and does
		/// not assign FacebookID, so the gamer needs SetData or its setters before requests can
		/// identify it.
		/// </summary>
		public PR_Gamer ()
		{
		}
		
		/// <summary>
		/// A Facebook ID alone is enough for IsGamerExist, LoadGamer, GetGlobalRank and the two
		/// unsafe deletes, so this form suits looking a player up before the rest of the fields are
		/// loaded.
		/// </summary>
		public PR_Gamer (string facebook_id) 
		{
			this.name = string.Empty;
			this.email = string.Empty;
			
			this.FacebookID = facebook_id ;
		}
		
		/// <summary>
		/// Parameter order is email first, then Facebook ID; Name stays empty, and CreateGamer
		/// sends that empty string as "name".
		/// </summary>
		public PR_Gamer (string email,string facebook_id) 
		{
			this.name = string.Empty;
			this.email = email;
			
			this.FacebookID = facebook_id ;
		}

		/// <summary>
		/// Device tokens stay at string.Empty with every constructor and reach the server only if
		/// they are set before CreateGamer.
		/// </summary>
		public PR_Gamer (string name,string email,string facebook_id) 
		{
			this.name = name;
			this.email = email;
			
			this.FacebookID = facebook_id ;
		}
		
		/// <summary>
		/// Sent as "name" by CreateGamer and as "gamer_name" by SetScore and SetScoresArray;
		/// SetData overwrites it from the "name" key.
		/// </summary>
		private string name = string.Empty;
		public string Name
		{
			get{
				return name;
			}
			set{
				name = value;
			}
		}
		
		private string email = string.Empty;
		public string Email
		{
			get{
				return email;
			}
			set{
				email = value;
			}
		}
		
		/// <summary>
		/// The four device token fields are sent only by CreateGamer; they change only through
		/// their setters or SetData, and empty values are sent as they are.
		/// </summary>
		private string device_token_ios = string.Empty;
		public string DeviceTokenIOS
		{
			get{
				return device_token_ios;
			}
			set{
				device_token_ios = value;
			}
		}
		
		private string device_token_android = string.Empty;
		public string DeviceTokenAndroid
		{
			get{
				return device_token_android;
			}
			set{
				device_token_android = value;
			}
		}
		
		private string device_token_wp8 = string.Empty;
		public string DeviceTokenWP8
		{
			get{
				return device_token_wp8;
			}
			set{
				device_token_wp8 = value;
			}
		}
		
		
		private string device_token_blackberry = string.Empty;
		public string DeviceTokenBlackberry
		{
			get{
				return device_token_blackberry;
			}
			set{
				device_token_blackberry = value;
			}
		}
		
		
		
		/** 
		 * Checks if the gamer with the Facebook ID is present in the playrivals platform 
		 */
		public void IsGamerExist(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("game_id",PR_Config.GameID); 
			// A supplied callback takes over entirely, so CallbackGamerExist never runs and
			// nothing reaches PR_Config.Results unless the caller adds it; every request method
			// below makes the same choice.
			if(callbackFunction != null)
				Get("gamer/is_gamer_exist",parameters,callbackFunction);
			else
				Get ("gamer/is_gamer_exist",parameters,CallbackGamerExist);
		}
		
		/**
		 * This makes a new gamer stored in the playrivals platform.
		 * Make sure when you making the call you update the gamer attributes and prepare the gamer object
		 */
		public void CreateGamer(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("game_id",PR_Config.GameID); 
			parameters.Add ("app_key",PR_Config.AppKey);
			parameters.Add ("name",this.Name); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("email",this.Email); 
			
			parameters.Add ("device_token_ios",this.DeviceTokenIOS); 
			parameters.Add ("device_token_android",this.DeviceTokenAndroid); 
			parameters.Add ("device_token_wp8",this.DeviceTokenWP8); 
			parameters.Add ("device_token_blackberry",this.DeviceTokenBlackberry); 
			
			// The check comes after the table is built but before Post, so a zero GameID, an empty
			// AppKey or an empty FacebookID stops the call with a warning and no callback ever
			// runs; an empty Name or Email still goes through.
			if(PR_Config.GameID == 0 || PR_Config.AppKey == string.Empty || this.FacebookID == string.Empty)
			{
				Debug.LogWarning("Missing fields in creating gamer function");
				return;
			}
			
			if(callbackFunction != null)
				Post ("gamer",parameters,callbackFunction);
			else
				Post ("gamer",parameters,CallbackCreateGamer);
		}
			
		/**
		 * This deletes the gamer in the PlayRivals platform
		 * Requires the gamer resource key to perform this request.
		 * Which is available once you load the gamer information from the server.
		 */
			
		public void DeleteGamer(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("resource_key",this.ResourceKey); 
			
			// In this class ResourceKey is set only by SetData, so a gamer made with a constructor
			// must first go through LoadGamer or CreateGamer with their default callbacks;
			// otherwise this returns without sending.
			if(this.ResourceKey == null || this.ResourceKey == string.Empty)
			{
				Debug.LogWarning("Resource Key shouldn't be null while deleting the gamer");
				return;
			}
			
			
			if(callbackFunction != null)
				Delete("gamer/delete_gamer",parameters,callbackFunction);
			else
				Delete ("gamer/delete_gamer",parameters,CallbackDeleteGamer);
		}
		
		/** 
		 * Gives the Gamer count of the game in the platform
		 */		
		public void Count(System.Func<WWW, int> callbackFunction = null)
		{
			// Only app_key is sent, with no game ID and no gamer field, so this works on a gamer
			// with nothing loaded.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			
			if(callbackFunction != null)
				Get("gamer/count",parameters,callbackFunction);
			else
				Get ("gamer/count",parameters,CallbackGamerCount);
		}
		
		/**
		 * Resets the user if you have logged in as a new user while you want to re login
		 */
		public void ResetGamer(System.Func<WWW, int> callbackFunction = null)
		{
			// No guard stands before this request, so resource_key and facebook_id go out with
			// whatever values they hold, including before LoadGamer.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("resource_key",this.ResourceKey); 
			parameters.Add ("facebook_id",this.FacebookID);  
			
			if(callbackFunction != null)
				Delete("gamer/reset_gamer_data",parameters,callbackFunction);
			else
				Delete ("gamer/reset_gamer_data",parameters,CallbackReset);
		}
		
		
		/**
		 * This will load the gamer information from the server like name,email,resource key..etc
		 */
		public void LoadGamer(System.Func<WWW, int> callbackFunction = null)
		{
			// Only facebook_id identifies the gamer here, so this is the step that turns a
			// Facebook ID into the ID and ResourceKey that score, prefs and custom-object calls
			// need; those fields are written only when the default CallbackGamerInfo handles the
			// reply.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("facebook_id",this.FacebookID); 
			
			if(callbackFunction != null)
				Get("gamer",parameters,callbackFunction);
			else
				Get ("gamer",parameters,CallbackGamerInfo);
		}
		
		
		/** 
		 * Gets the current gamer score for the given score description
		 */
		public void LoadFBScore(string scoreDesc, System.Func<WWW, int> callbackFunction = null)
		{
			// Keyed by gamer_key, which is ResourceKey, and sent through List rather than Get;
			// unlike SetScore, no check on the key precedes the request.
			Hashtable parameters = new Hashtable();
			parameters.Add ("score_desc",scoreDesc);  
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("gamer_key",this.ResourceKey);
			
			if(callbackFunction != null)
				List("score",parameters,callbackFunction);
			else
				List ("score",parameters,CallbackLoadScore);
		}
		
		/**
		 * Sets the current user score for the given description
		 */
		public void SetScore(string scoreDesc, int scoreData,System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("gamer_name",this.Name); 
			parameters.Add ("gamer_id",this.ID); 
			parameters.Add ("gamer_key",this.ResourceKey); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("score_data",scoreData);
			parameters.Add ("score_desc",scoreDesc);  
			
			
			// The "s" format gives the sortable pattern yyyy-MM-ddTHH:mm:ss, and DateTime.Today is
			// midnight local time, so a call made at any hour sends midnight seven days later,
			// always ending in T00:00:00 with no zone offset.
			parameters.Add ("expired_at",String.Format("{0:s}",DateTime.Today.AddDays(7)));  
			
			// An ID of 0 counts as not loaded, so this needs both a ResourceKey and a nonzero ID
			// from SetData; the table built above is simply not sent when the check fails.
			if(this.ResourceKey == string.Empty || this.ResourceKey == null || this.ID == 0) {
				Debug.LogError("Gamer resource key shouldn't be empty. Load the gamer information before setting score");
				return ;
			}

			
			if(callbackFunction != null)
				Post ("score",parameters,callbackFunction);
			else
				Post ("score",parameters,CallbackSetScore);
		}
		
		/**
		 * Deletes the gamer score for the given score description
		 */
		public void DeleteScore(string scoreDesc, System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("gamer_key",this.ResourceKey);
			parameters.Add ("score_desc",scoreDesc);  
			
			// Only ResourceKey is checked here because ID is not sent; the reply goes to
			// CallbackDefaults, which logs it and leaves PR_Config.Results unchanged.
			if(this.ResourceKey == null || this.ResourceKey == string.Empty) {
				Debug.LogError("Gamer resource key shouldn't be empty. Load the gamer information before setting score");
				return ;
			}
			
			
			if(callbackFunction != null)
				Delete ("score/delete_score",parameters,callbackFunction);
			else
				Delete ("score/delete_score",parameters,CallbackDefaults);
		}
		
		/**
		 * Deletes the gamer score for the given score description via Unsecured way
		 */
		public void DeleteScoreUnSafe(string scoreDesc, System.Func<WWW, int> callbackFunction = null)
		{
			// Identifies the gamer by facebook_id with no resource key, so it works on a gamer
			// built from a Facebook ID without calling LoadGamer first.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("facebook_id",this.FacebookID);
			parameters.Add ("score_desc",scoreDesc);  
			
			if(this.FacebookID == null || this.FacebookID == string.Empty) {
				Debug.LogError("FacebookID shouldn't be empty. Load the gamer information before setting score");
				return ;
			}
			
			
			if(callbackFunction != null)
				Delete ("score/delete_score_unsafe",parameters,callbackFunction);
			else
				Delete ("score/delete_score_unsafe",parameters,CallbackDefaults);
		}

		/**
		 * Gets the current gamer score array for the given score description
		 */
		public void LoadFBScoresArray(string scoreDesc, System.Func<WWW, int> callbackFunction = null)
		{
			// Same shape as LoadFBScore on the scores_array path, and it shares CallbackLoadScore
			// as its default, so both kinds of reply land in Results the same way.
			Hashtable parameters = new Hashtable();
			parameters.Add ("score_desc",scoreDesc);  
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("gamer_key",this.ResourceKey);
			
			if(callbackFunction != null)
				List("scores_array",parameters,callbackFunction);
			else
				List ("scores_array",parameters,CallbackLoadScore);
		}
		
		/**
		 * Sets the current user score array for the given description
		 */
		public void SetScoresArray(string scoreDesc, int[] scoreDatas,System.Func<WWW, int> callbackFunction = null)
		{
			// Joins the values with commas and no trailing comma: {5, 12, 40} gives "5,12,40", a
			// one-item array gives "5", and an empty array gives string.Empty, which is still sent
			// if the gamer check passes.
			string scoreData = string.Empty;
			if(scoreDatas != null)
			{
				int i = 0;
				foreach(int data in scoreDatas)
				{
					if(i ==0 )
					{
						scoreData += data.ToString();
					}
					else
					{
						scoreData = scoreData + "," + data.ToString();	
					}
					i++;
				}
			}
			else
			{
				// A null array stops the call here with a plain log message, before the gamer
				// fields are checked.
				Debug.Log("Score data array must be provided");
				return ;	
			}
			
			// Same fields as SetScore, except that score_data is the joined string and no
			// expired_at is added.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("gamer_name",this.Name); 
			parameters.Add ("gamer_id",this.ID); 
			parameters.Add ("gamer_key",this.ResourceKey); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("score_data",scoreData);
			parameters.Add ("score_desc",scoreDesc);  
			
			
			if(this.ResourceKey == string.Empty || this.ResourceKey == null || this.ID == 0) {
				Debug.LogError("Gamer resource key shouldn't be empty. Load the gamer information before setting score");
				return ;
			}

			
			if(callbackFunction != null)
				Post ("scores_array",parameters,callbackFunction);
			else
				Post ("scores_array",parameters,CallbackSetScore);
		}
		
		/**
		 * Deletes the gamer score for the given score description
		 */
		public void DeleteScoresArray(string scoreDesc, System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("gamer_key",this.ResourceKey);
			parameters.Add ("score_desc",scoreDesc);  
			
			if(this.ResourceKey == null || this.ResourceKey == string.Empty) {
				Debug.LogError("Gamer resource key shouldn't be empty. Load the gamer information before setting score");
				return ;
			}
			
			
			// Sent with Post rather than Delete, the method DeleteScore uses; only ResourceKey is
			// checked, and CallbackDefaults is the default.
			if(callbackFunction != null)
				Post ("scores_array/delete_scores_array",parameters,callbackFunction);
			else
				Post ("scores_array/delete_scores_array",parameters,CallbackDefaults);
		}
		
		/**
		 * Deletes the gamer score for the given score description via Unsecured way
		 */
		public void DeleteScoresArrayUnSafe(string scoreDesc, System.Func<WWW, int> callbackFunction = null)
		{
			// Like DeleteScoreUnSafe, it identifies the gamer only by facebook_id and needs no
			// loaded resource key.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("facebook_id",this.FacebookID);
			parameters.Add ("score_desc",scoreDesc);  
			
			if(this.FacebookID == null || this.FacebookID == string.Empty) {
				Debug.LogError("FacebookID shouldn't be empty. Load the gamer information before setting score");
				return ;
			}
			
			
			if(callbackFunction != null)
				Delete ("scores_array/delete_scores_array_unsafe",parameters,callbackFunction);
			else
				Delete ("scores_array/delete_scores_array_unsafe",parameters,CallbackDefaults);
		}


		/**
		 * Sets the game preference data for the user with the given description
		 */
		public void SetGamePrefs(string prefsDesc, string prefsData,System.Func<WWW, int> callbackFunction = null)
		{
			// prefs_data is sent as given, so any structure inside it is up to the caller;
			// gamer_name is not included, and the guard below needs both ResourceKey and a nonzero
			// ID, as in SetScore.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("gamer_id",this.ID); 
			parameters.Add ("gamer_key",this.ResourceKey); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("prefs_data",prefsData);
			parameters.Add ("prefs_desc",prefsDesc);  
			
			if(this.ResourceKey == string.Empty || this.ResourceKey == null || this.ID == 0) {
				Debug.LogError("Gamer resource key shouldn't be empty. Load the gamer information before setting game preference data");
				return ;
			}
			
			
			if(callbackFunction != null)
				Post ("game_prefs/set_game_prefs",parameters,callbackFunction);
			else
				Post ("game_prefs/set_game_prefs",parameters,CallbackSetPrefs);
		}

		
		/**
		 * This requests the gamer's game preference data with the given preference description
		 *
		 */
		public void GetGamePrefs(string prefsDesc,System.Func<WWW, int> callbackFunction = null)
		{
			// No guard stands here, so the request goes out even if ResourceKey is still unset;
			// facebook_id is sent alongside gamer_key.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("gamer_key",this.ResourceKey); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("prefs_desc",prefsDesc);  
			
			if(callbackFunction != null)
				Get ("game_prefs/get_game_prefs",parameters,callbackFunction);
			else
				Get ("game_prefs/get_game_prefs",parameters,CallbackGetPrefs);
		}


		/**
		 * This creates the custom object for the gamer
		 */
		public void SetCustomObject(string objectDesc, string objectData,System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("gamer_id",this.ID); 
			parameters.Add ("gamer_key",this.ResourceKey); 
			parameters.Add ("facebook_id",this.FacebookID); 
			
			parameters.Add ("object_desc",objectDesc); 
			parameters.Add ("object_data",objectData); 
			
			// Printed before the guard and without the bReleaseVersion test the callbacks use, so
			// every call logs the ID, Facebook ID, description and full object data, including
			// calls that the check below then stops.
			Debug.Log(string.Format("Post Data : {0} : {1} : {2} : {3}",this.ID,this.FacebookID,objectDesc,objectData));
			
			if(this.ResourceKey == string.Empty || this.ResourceKey == null || this.ID == 0) {
				Debug.LogError("Gamer resource key shouldn't be empty. Load the gamer information before setting custom object");
				return ;
			}
			
			
			if(callbackFunction != null)
				Post ("hc_object/set_hc_object",parameters,callbackFunction);
			else
				Post ("hc_object/set_hc_object",parameters,CallbackSetCustomObject);
		}

		
		/**
		 * This requests the gamer's custom object data
		 *
		 */
		public void GetCustomObject(string objectDesc,System.Func<WWW, int> callbackFunction = null)
		{
			// Mirrors GetGamePrefs with object_desc, with no check on ResourceKey before sending.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("gamer_key",this.ResourceKey); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("object_desc",objectDesc);  
			
			if(callbackFunction != null)
				Get ("hc_object/get_hc_object",parameters,callbackFunction);
			else
				Get ("hc_object/get_hc_object",parameters,CallbackGetCustomObject);
		}


		/**
		 * This gets the gamer's global rank for the given score description
		 */
		public void GetGlobalRank(string scoreDesc, System.Func<WWW, int> callbackFunction = null)
		{
			// Needs only facebook_id and score_desc from the gamer side, so a rank can be
			// requested before LoadGamer.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("score_desc",scoreDesc);  
			
			if(callbackFunction != null)
				Get ("gamer/get_global_rank",parameters,callbackFunction);
			else
				Get ("gamer/get_global_rank",parameters,CallbackGlobalRank);
		}

		/**
		 * This gets the gamer's facebook rank for the given score description
		 */
		public void GetFacebookRank(string scoreDesc,ArrayList friendIDs,System.Func<WWW, int> callbackFunction = null)
		{
			// Each friend ID is followed by a comma, so {"11","22"} gives "11,22," and this
			// gamer's own ID is not appended, unlike FriendsScoreList; an empty list sends
			// string.Empty. The foreach casts each ArrayList element to string, so a non-string
			// element throws InvalidCastException and a null list throws NullReferenceException.
			string fb_ids = string.Empty;
			foreach(string fb_id in friendIDs )
			{
				fb_ids = fb_ids + fb_id + ",";
			}

			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("facebook_ids_list",fb_ids);
			parameters.Add ("score_desc",scoreDesc);  
			
			if(callbackFunction != null)
				Get ("gamer/get_facebook_rank",parameters,callbackFunction);
			else
				Get ("gamer/get_facebook_rank",parameters,CallbackFacebookRank);
		}
		
		/**
		 * This just returns the list of gamers IDs according to the limit and page
		 */
		public void List(int limit = 10,int page = 1,System.Func<WWW, int> callbackFunction = null)
		{
			// This List(int, int, Func) overload differs from the inherited List it calls below,
			// which takes a path string first; by default it asks for page 1 with 10 entries, and
			// both numbers go into the table as ints.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("limit",limit);
			parameters.Add ("page",page);
			
			if(callbackFunction != null)
				List ("gamer/gamers_list",parameters,callbackFunction);
			else
				List ("gamer/gamers_list",parameters,CallbackGamerList);
		}
		
		
		/**
		 * This just returns the list of gamers gameprefs according to the gamer resource key
		 */
		public void PrefsList(System.Func<WWW, int> callbackFunction = null)
		{
			// Keyed only by gamer_key, so the list is empty or refused unless ResourceKey has been
			// loaded; no check stops the request.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("gamer_key",this.ResourceKey);
			
			if(callbackFunction != null)
				List ("game_prefs/gamers_game_prefs_list",parameters,callbackFunction);
			else
				List ("game_prefs/gamers_game_prefs_list",parameters,CallbackGamerPrefsList);
		}

		/// <summary>
		/// Same request shape as PrefsList, on the custom-object path, with
		/// CallbackGamerObjectsList as default.
		/// </summary>
		public void CustomObjectsList(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("gamer_key",this.ResourceKey);
			
			if(callbackFunction != null)
				List ("hc_object/gamers_hc_objects_list",parameters,callbackFunction);
			else
				List ("hc_object/gamers_hc_objects_list",parameters,CallbackGamerObjectsList);
		}

		/**
		 * This returns the scores list of the gamer
		 */
		public void ScoreList(System.Func<WWW, int> callbackFunction = null)
		{
			// Sends the key as resource_key rather than gamer_key and uses Get; ScoresArrayList
			// shares CallbackScoreList as its default.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("resource_key",this.ResourceKey);
			
			if(callbackFunction != null)
				Get ("score/gamer_scores_list",parameters,callbackFunction);
			else
				Get ("score/gamer_scores_list",parameters,CallbackScoreList);
		}

		/**
		 * This returns the scores array list of the gamer
		 */
		public void ScoresArrayList(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id", PR_Config.GameID); 
			parameters.Add ("resource_key",this.ResourceKey);
			
			if(callbackFunction != null)
				Get ("scores_array/gamer_scores_array_list",parameters,callbackFunction);
			else
				Get ("scores_array/gamer_scores_array_list",parameters,CallbackScoreList);
		}

		
		/**
		 * This returns the list of scores for the gamer and his friends in Facebook
		 */
		public void FriendsScoreList(ArrayList friendIDs,string scoreDesc,int limit = 10,int page = 1,System.Func<WWW, int> callbackFunction = null)
		{
			// The list always ends with this gamer's own ID: friends {"11","22"} and FacebookID
			// "33" give "11,22,33", and with no friends the list is just "33"; elements go through
			// the same string cast as in GetFacebookRank.
			string fb_ids = string.Empty;
			foreach(string fb_id in friendIDs )
			{
				fb_ids = fb_ids + fb_id + ",";
			}
			fb_ids = fb_ids + this.FacebookID;
			
			
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id",PR_Config.GameID); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("facebook_ids_list",fb_ids);
			parameters.Add ("score_desc",scoreDesc); 
			parameters.Add ("limit",limit);
			parameters.Add ("page",page);
			
			if(callbackFunction != null)
				List ("score/friend_scores_list",parameters,callbackFunction);
			else
				List ("score/friend_scores_list",parameters,CallbackFriendScoresList);
		}
		
		/**
		 * This returns the list of scores arrayfor the gamer and his friends in Facebook
		 */
		public void FriendsScoresArrayList(ArrayList friendIDs,string scoreDesc,int limit = 10,int page = 1,System.Func<WWW, int> callbackFunction = null)
		{
			// Builds the same ID list as FriendsScoreList and sends the same fields on the
			// scores_array path.
			string fb_ids = string.Empty;
			foreach(string fb_id in friendIDs )
			{
				fb_ids = fb_ids + fb_id + ",";
			}
			fb_ids = fb_ids + this.FacebookID;
			
			
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id",PR_Config.GameID); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("facebook_ids_list",fb_ids);
			parameters.Add ("score_desc",scoreDesc); 
			parameters.Add ("limit",limit);
			parameters.Add ("page",page);
			
			if(callbackFunction != null)
				List ("scores_array/friend_scores_array_list",parameters,callbackFunction);
			else
				List ("scores_array/friend_scores_array_list",parameters,CallbackFriendScoresArrayList);
		}
		

		
		/**
		 * This returns the global scores list of the gamer, for the limit provided
		 */
		public void GetGlobalScoresList(string scoreDesc,int limit,System.Func<WWW, int> callbackFunction = null)
		{
			
			// limit has no default here, unlike List and the friends lists, and no page is sent.
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id",PR_Config.GameID); 
			parameters.Add ("facebook_id",this.FacebookID); 
			
			parameters.Add ("score_desc",scoreDesc); 
			
			parameters.Add ("limit",limit);
			
			if(callbackFunction != null)
				Get ("score/gamer_global_scores_list",parameters,callbackFunction);
			else
				Get ("score/gamer_global_scores_list",parameters,CallbackGlobalScoreList);
		}
		
		/**
		 * This returs the facebook score list of the gamer and his friends
		 */
		public void GetFacebookScoresList(string scoreDesc,string[] friendIDs,int limit,System.Func<WWW, int> callbackFunction = null)
		{
			// Takes a string[] rather than an ArrayList, so no cast happens per element, but a
			// null array still throws; the list ends with this gamer's own ID, as in
			// FriendsScoreList.
			string fb_ids = string.Empty;
			foreach(string fb_id in friendIDs )
			{
				fb_ids = fb_ids + fb_id + ",";
			}
			
			fb_ids = fb_ids + this.FacebookID;
			
			Hashtable parameters = new Hashtable();
			parameters.Add ("app_key",PR_Config.AppKey);  
			parameters.Add ("game_id",PR_Config.GameID); 
			parameters.Add ("facebook_id",this.FacebookID); 
			parameters.Add ("facebook_ids_list",fb_ids);
			parameters.Add ("score_desc",scoreDesc); 
			
			parameters.Add ("limit",limit);
			
			if(callbackFunction != null)
				Get ("score/gamer_facebook_scores_list",parameters,callbackFunction);
			else
				Get ("score/gamer_facebook_scores_list",parameters,CallbackFBScoreList);
		}
		
		

		private int CallbackDefaults(WWW www)
		{
			if(www.error != null){
				Debug.LogWarning(www.error);
			}
			else{
				Debug.Log(www.text);
			}
			
			return 0;
		}
		private int CallbackGamerExist(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Gamer Exist : " + www.text);
			}
				
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		/// <summary>
		/// Runs only when CreateGamer got no callback of its own, and is one of the two paths in
		/// this class that load ID and ResourceKey.
		/// </summary>
		private int CallbackCreateGamer(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Create Gamer status : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			// Only a gamer object is taken: a failed request, an error message or a reply that is
			// not a JSON object, such as an error page, leaves the gamer as it was.
			Hashtable result = MiniJSON.jsonDecode(www.text) as Hashtable;
			if(www.error == null && result != null && result["message"] == null)
				SetData(result);
			return 0;
		}
			
		private int CallbackDeleteGamer(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Delete Gamer status : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		private int CallbackGamerCount(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Gamer Count status : " + www.text);
			}
			
			// Unlike the other callbacks, it prefixes a newline, so the count starts on its own
			// line within Results.
			PR_Config.Results += "\n"+ www.text ;
			
			return 0;
		}
		
		private int CallbackReset(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Reset Gamer status : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
			
		private int CallbackGamerList(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Gamer List : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		/// <summary>
		/// Runs only for LoadGamer without a caller callback; a caller that supplies one must call
		/// SetData itself or the gamer stays unloaded.
		/// </summary>
		private int CallbackGamerInfo(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Gamer Info : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			// This refreshes all identity fields from the server. Later calls then carry the
			// loaded ID and resource key. A failed request, an error message or a reply that is not
			// a JSON object leaves them as they were.
			Hashtable result = MiniJSON.jsonDecode(www.text) as Hashtable;
			if(www.error == null && result != null && result["message"] == null)
				SetData(result);
			return 0;
		}
		
		/// <summary>
		/// Shared default for LoadFBScore and LoadFBScoresArray, so the two replies are logged with
		/// the same label.
		/// </summary>
		private int CallbackLoadScore(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Loaded score : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
			
		/// <summary>
		/// Shared default for SetScore and SetScoresArray; it records the reply but does not change
		/// any gamer field.
		/// </summary>
		private int CallbackSetScore(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Set score : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		private int CallbackGlobalRank(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Global Ranking : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}

		private int CallbackFacebookRank(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("PR_Facebook Ranking : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		/// <summary>
		/// Shared default for ScoreList and ScoresArrayList.
		/// </summary>
		private int CallbackScoreList(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Gamer Current Score List : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		private int CallbackFriendScoresList(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Friends Score List : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}

		private int CallbackFriendScoresArrayList(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Friends Scores Array List : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		
		private int CallbackGlobalScoreList(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Friends Score List : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		private int CallbackFBScoreList(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Friends Score List : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		private int CallbackGamerPrefsList(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Gamer's Prefs List : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}

		private int CallbackGamerObjectsList(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Gamer's Object List : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}

		private int CallbackSetPrefs(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Setting new game prefs for the gamer : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}

		private int CallbackGetPrefs(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Retrieving the prefs data from the gamer: " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}


		private int CallbackSetCustomObject(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Setting new custom object for the gamer : " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}

		private int CallbackGetCustomObject(WWW www)
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Retrieving the custom object data from the gamer: " + www.text);
			}
			
			PR_Config.Results += www.text ;
			
			return 0;
		}
		
		/// <summary>
		/// Reassigns every field from a decoded JSON object, including FacebookID, ResourceKey and
		/// the device tokens; what is stored for a key missing from data is whatever the PR_Utility
		/// parser returns for it.
		/// </summary>
		public void SetData(Hashtable data,bool showDebug = false)
		{
			this.ID = PR_Utility.ParseInt(data,"id");
			this.Name = PR_Utility.ParseString(data,"name");
			this.Email = PR_Utility.ParseString(data,"email");
			
			this.FacebookID = PR_Utility.ParseString(data,"facebook_id");
			
			this.ResourceKey = PR_Utility.ParseString(data,"resource_key");
					
			this.DeviceTokenIOS = PR_Utility.ParseString(data,"device_token_ios");
			this.DeviceTokenAndroid = PR_Utility.ParseString(data,"device_token_android");
			this.DeviceTokenWP8 = PR_Utility.ParseString(data,"device_token_wp8");
			this.DeviceTokenBlackberry = PR_Utility.ParseString(data,"device_token_blackberry");
			
			this.CreatedAt = PR_Utility.ParseDate(data,"created_at");
			this.UpdatedAt = PR_Utility.ParseDate(data,"updated_at");
			
			// The dump prints only when both conditions hold; the two callbacks that call SetData
			// leave showDebug false, so only a direct call with true prints it.
			if(!PR_Config.bReleaseVersion && showDebug )
			{
				Debug.Log("id : " + this.ID);
				Debug.Log("name : " + this.Name);
				Debug.Log("email : " + this.Email);
				Debug.Log("facebook_id : " + this.FacebookID);
				Debug.Log("resource_key : " + this.ResourceKey);
				
				Debug.Log("device_token_ios : " + this.DeviceTokenIOS);
				Debug.Log("device_token_android : " + this.DeviceTokenAndroid);
				Debug.Log("device_token_wp8 : " + this.DeviceTokenWP8);
				Debug.Log("device_token_blackberry : " + this.DeviceTokenBlackberry);
				
				Debug.Log ("created_at : " + this.CreatedAt);
				Debug.Log ("updated_at : " + this.UpdatedAt);
			}
		}
			
	}
}
