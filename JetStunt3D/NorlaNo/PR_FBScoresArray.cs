/*
 * Holds a player's per-level scores, stored as one comma-separated string and unpacked into an int
 * array. SetData fills the record from a parsed response table and then calls
 * CalculateLevelScores, so CurLevel and levelScores match the loaded string. Setting ScoreData
 * directly leaves them as they were until CalculateLevelScores runs again.
 */
using UnityEngine;
using System;
using System.Collections;

namespace NorlaNo {
    public class PR_FBScoresArray : PR_Resource
    {
        private string scoreDesc = string.Empty;
        private string scoreData = string.Empty;
        private int curLevel = 0;
        public int[] levelScores = null;

        public PR_FBScoresArray() : base() {
            
        }

        public PR_FBScoresArray(string scoreDesc) : base() {
            this.scoreDesc = scoreDesc;
            this.scoreData = string.Empty;
        }

        public string ScoreDesc {
            get {
                return this.scoreDesc;
            }
        }

        public string ScoreData {
            get {
                return this.scoreData;
            }
            set {
                this.scoreData = value;
            }
        }

        public int CurLevel {
            get {
                return curLevel;
            }
            set {
                curLevel = value;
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
            this.scoreData = PR_Utility.ParseString(data, "score_data");
            this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
            this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
            curLevel = CalculateLevelScores();
        }

        /// <summary>
        /// Returns how many leading entries are nonzero, stopping at the first value parsed as 0.
        /// For "120,80,0,50" the array has 4 slots holding 120, 80, 0, 0, and the result is 2.
        /// </summary>
        public int CalculateLevelScores() {
            int level = 0;
            // An empty string leaves levelScores as it was and returns 0.
            if (scoreData != string.Empty) {
                string[] scores = scoreData.Split(',');
                levelScores = new int[scores.Length];
                foreach (var score in scores) {

                    levelScores[level] = PR_Utility.ParseIntFromString(score);
                    // The zero is stored before the loop ends, so the slot right after the last
                    // counted level reads 0.
                    if (levelScores[level] == 0) {
                        break;
                    }
                    level ++;
                }
            }
            return level;
        }
    }
}
