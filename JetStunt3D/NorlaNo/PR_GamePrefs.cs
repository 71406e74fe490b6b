/*
 * Holds one stored game-preference record: a description string and a data string, empty until
 * filled. SetData copies them, the inherited ID and the timestamps from a parsed response table.
 * The description-only constructor leaves the data empty.
 */
using UnityEngine;
using System.Collections;

namespace NorlaNo {
    public class PR_GamePrefs : PR_Resource
    {
        private string prefsDesc = string.Empty;
        private string prefsData = string.Empty;

        public PR_GamePrefs() : base() {
            
        }

        public PR_GamePrefs(string prefsDesc) : base() {
            this.prefsDesc = prefsDesc;
            this.prefsData = string.Empty;
        }

        public string PrefsDesc {
            get {
                return this.prefsDesc;
            }
        }

        public string PrefsData {
            get {
                return this.prefsData;
            }
        }

        /// <summary>
        /// Sets the data from Hastable data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void SetData(Hashtable data) {
            // Each field is read by its response key, so the table must use prefs_desc and
            // prefs_data for the strings to load.
            this.ID = PR_Utility.ParseInt(data, "id");
            this.prefsDesc = PR_Utility.ParseString(data, "prefs_desc");
            this.prefsData = PR_Utility.ParseString(data, "prefs_data");
            this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
            this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
        }

        /// <summary>
        /// Logs the raw response text and returns 0.
        /// </summary>
        int CallbackPrefsList(WWW www) {
            Debug.Log("Gamer Prefs List : " + www.text);
            return 0;
        }
    }
}
