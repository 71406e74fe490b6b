using System;
using System.Collections;
using UnityEngine;


namespace NorlaNo
{
	/// <summary>
	/// Challenge resource
	/// </summary>
    public class PR_Challenge : PR_Resource
    {
		private DateTime startedAt;

		/// <summary>
		/// The challenge desc is not able to change
		/// </summary>
		private string challengeDesc = string.Empty;

		public PR_Challenge()
        {
        }

		/// <summary>
		/// The only way to set the description from outside, since the property has no setter.
		/// </summary>
		public PR_Challenge(string challengeDesc)
		{
			this.challengeDesc = challengeDesc;
		}

		public string ChallengeDesc
		{
			get { return challengeDesc; }
		}
		
		public DateTime StartedAt
		{
			get { return startedAt; }
			set { startedAt = value; }
		}

		/// <summary>
		/// Confirms the challenge exist by challenge desc
		/// </summary>
		/// /// <param name="callbackFunction">To be executed when JSON result retrieved</param>
		public void IsChallengeExist(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("game_id", PR_Config.GameID);
			data.Add("challenge_desc", challengeDesc);
			
			if(callbackFunction != null)
				Get("challenge/is_challenge_exist", data, callbackFunction);
			else
				Get("challenge/is_challenge_exist", data, CallbackChallengeExist);
		}

		
		/// <summary>
		/// Gets the challenge info of gyour game.
		/// </summary>
		/// <param name="callbackFunction">To be executed when JSON result retrieved</param>
		public void GetChallengeInfo(System.Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
            data.Add("game_id", PR_Config.GameID);
            data.Add("challenge_desc", challengeDesc);
			
			if(callbackFunction != null)
				Get("challenge", data, callbackFunction);
			else
				Get("challenge", data, CallbackChallengeInfo);
		}
		

		/// <summary>
		/// Gets the challege weeks.
		/// </summary>
		/// <returns>The challege weeks.</returns>
		/// <param name="time">Time(Current Time).</param>
		public int GetChallegeWeeks(DateTime time)
		{ 
			TimeSpan span = time - StartedAt;
			// The cast applies to TotalDays before the division: 20.9 days gives 20 / 7 = 2 weeks,
			// and -10.5 days gives -10 / 7 = -1.
			return (int)span.TotalDays / 7;
		}
		
		/// <summary>
		/// Gets the challege days.
		/// </summary>
		/// <returns>The challege days.</returns>
		public int GetChallegeDays()
		{
			// StartedAt is subtracted from now, as in GetChallegeWeeks: a start 3.5 days ago gives 3.
			// Uses local time.
			return (int)(DateTime.Now - StartedAt).TotalDays;
		}
		
		/// <summary>
		/// Starts the challenge
		/// </summary>
		/// <param name="startDate">Start date.</param>
		/// /// <param name="callbackFunction">To be executed when JSON result retrieved</param>
		public void StartChallenge(DateTime startDate, System.Func<WWW, int> callbackFunction = null)
        {
			Hashtable data = new Hashtable();
			data.Add("game_id", PR_Config.GameID);
			data.Add("app_key", PR_Config.AppKey);
            data.Add("challenge_desc", ChallengeDesc);
            // The DateTime goes into the form through ToString(), so its text depends on the
            // current culture.
            data.Add("started_at", startDate);

            // A zero game ID, an empty app key or an empty description returns without sending and
            // without calling the callback.
            if (PR_Config.GameID == 0 || PR_Config.AppKey == string.Empty || ChallengeDesc == string.Empty)
            {
                Debug.LogWarning("Missing fields in creating Challenge Start function");
                return;
            }
            
            if (callbackFunction != null)
                Post("challenge/start_challenge", data, callbackFunction);
            else
                Post("challenge/start_challenge", data, CallbackStartChallenge);
        }

		/// <summary>
		/// Deletes the challenge.
		/// </summary>
		/// <param name="callbackFunction">To be executed when JSON result retrieved</param>
        public void DeleteChallenge(System.Func<WWW, int> callbackFunction = null)
        {
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("resource_key", ResourceKey);
            data.Add("game_id", PR_Config.GameID);

            // A null or empty ResourceKey returns without a request and without calling the
            // callback.
            if (ResourceKey == null || ResourceKey == string.Empty)
            {
                Debug.LogWarning("Resource Key shouldn't be null while deleting the challenge");
                return;
            }

            if (callbackFunction != null)
                Delete("challenge/delete_challenge", data, callbackFunction);
            else
                Delete("challenge/delete_challenge", data, CallbackDeleteChallenge);
        }
		
		

        /// <summary>
        /// Sets the data of challenge
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="bDebug">Debug</param>
		public void SetData(Hashtable data, bool bDebug = false)
		{			
			// Overwrites the description as well, so an instance can be filled from a server
			// reply.
			ID = global::PR_Utility.ParseInt(data, "id");
			challengeDesc = global::PR_Utility.ParseString(data, "challenge_desc");
			StartedAt = global::PR_Utility.ParseDate(data, "started_at");
			CreatedAt = global::PR_Utility.ParseDate(data, "created_at");
			UpdatedAt = global::PR_Utility.ParseDate(data, "updated_at");
		}
		

        #region Reference Callback

		private int CallbackChallengeExist(WWW www)
		{
			// The reply is logged only outside release builds.
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Challenge Exist? : " + www.text);
			}
			// Every callback appends the raw reply to PR_Config.Results, release or not. Nothing
			// here clears it.
			PR_Config.Results += www.text;
			return 0;
		}

		private int CallbackChallengeInfo(WWW www)
        {
            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Challenge Info : " + www.text);
            }
            PR_Config.Results += www.text;
            return 0;
        }

		private int CallbackStartChallenge(WWW www)
        {
            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Create Challenge status : " + www.text);
            }
            
            PR_Config.Results += www.text;
            return 0;
        }

		private int CallbackDeleteChallenge(WWW www)
        {
            if (!PR_Config.bReleaseVersion)
            {
                Debug.Log("Delete Challenge status : " + www.text);
            }
            
            PR_Config.Results += www.text;
            return 0;
        }

        #endregion
    }
}
