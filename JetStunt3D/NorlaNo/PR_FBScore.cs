/*
 * Holds one score entry (a numeric value, the owner's name and Facebook ID) and asks the server
 * for global high-score lists. GlobalHighscoreList builds a request table and hands it to the
 * inherited List call, which gets either the caller's callback or a logging default. SetData fills
 * an entry from a parsed response table. IsScoreExpired compares challenge weeks through the
 * shared PR_Facebook.prChallenge, so challenge data must be loaded before it can report a score as
 * expired.
 */
using UnityEngine;
using System;
using System.Collections;

namespace NorlaNo {
    public class PR_FBScore : PR_Resource
    {
        private string scoreDesc = string.Empty;
        private double scoreData;

		//For New Weeksly Challenge
		private DateTime daily_expiry_date;
		/// <summary>
		/// These challenge dates can be written only through their property setters; SetData does
		/// not read them.
		/// </summary>
		private DateTime weekly_expiry_date;
		private DateTime weekly_created_at;
		private double daysOld;

        public PR_FBScore() : base() {
            
        }

        public PR_FBScore(string scoreDesc) : base() {
            this.scoreDesc = scoreDesc;
            this.scoreData = 0;
        }

        public string ScoreDesc {
            get {
                return this.scoreDesc;
            }
        }

        public double ScoreData {
            get {
                return this.scoreData;
            }
            set {
                this.scoreData = value;
            }
        }

		public DateTime WeeklyCreatedAt
		{
			get
			{
				return this.weekly_created_at;
			}
			set
			{
				this.weekly_created_at = value;
			}
		}

		public DateTime DailyExpiryDate{
			get
			{
				return this.daily_expiry_date;
			}
			set
			{
				this.daily_expiry_date = value;
			}
		}
		
		public DateTime WeeklyExpiryDate{
			get
			{
				return this.weekly_expiry_date;
			}
			set
			{
				this.weekly_expiry_date = value;
			}
		}

        /// <summary>
        /// Get a list of Global Scores by its desc.
        /// </summary>
        public void GlobalHighscoreList(string scoreDesc, int limit = 10, int page = 1, Func<WWW, int> callbackFunction = null) {
            // Paging values go to the server as given; with the defaults the call asks for the
            // first page of 10 entries.
            Hashtable h = new Hashtable();
            h.Add("score_desc", scoreDesc);
            h.Add("app_key", PR_Config.AppKey);
            h.Add("game_id", PR_Config.GameID);
            h.Add("limit", limit);
            h.Add("page", page);

            // Without a callback the response is only logged by CallbackGlobalScoresList.
            if (callbackFunction != null) {
                this.List("score/global_scores_list", h, callbackFunction);
            }
            else {
                this.List("score/global_scores_list", h, this.CallbackGlobalScoresList);
            }

        }

        /// <summary>
        /// Sets the data from Hastable data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void SetData(Hashtable data) {
            this.ID = PR_Utility.ParseInt(data, "id");
            this.GamerName = PR_Utility.ParseString(data, "gamer_name");
            this.FacebookID = PR_Utility.ParseString(data, "facebook_id");
            this.scoreDesc = PR_Utility.ParseString(data, "score_desc");
            // Here score_data is parsed as a double, while PR_FBScoresArray reads the same key as
            // a comma-separated string.
            this.scoreData = PR_Utility.ParseDouble(data, "score_data");
            this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
            this.ExpiredAt = PR_Utility.ParseDate(data, "expired_at");
            this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
        }

		public bool IsScoreExpired(string desc)
		{
			// Without challenge data no week can be compared, so the score is not expired.
			if (PR_Facebook.prChallenge == null)
			{
				Debug.LogWarning("Challenge Datas are not loaded");
				return false;
			}

			int curChallengeWeek = PR_Facebook.prChallenge.GetChallegeWeeks(DateTime.Now);
			int scoreChallengeWeek = PR_Facebook.prChallenge.GetChallegeWeeks(UpdatedAt);

			// Only a strictly later current week counts. A score updated in week 4 is expired once
			// now falls in week 5, but not while it is still week 4.
			if (curChallengeWeek > scoreChallengeWeek)
			{
				return true;
			}
			return false;
		}



        int CallbackGlobalScoresList(WWW www) {
            Debug.Log("Global Score List : " + www.text);
            return 0;
        }
    }
}
