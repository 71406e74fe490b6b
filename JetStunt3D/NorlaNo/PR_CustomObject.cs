/*
 * Holds one custom object record made of a description string and a data string, both empty until
 * set. SetData fills an instance from a parsed response table. The description alone can be given
 * at construction, which leaves the data empty.
 */
using UnityEngine;
using System.Collections;

namespace NorlaNo {
    public class PR_CustomObject : PR_Resource
    {

        private string objectDesc = string.Empty;
        private string objectData = string.Empty;

        public PR_CustomObject() : base() {
            
        }

        public PR_CustomObject(string objectDesc) : base() {
            this.objectDesc = objectDesc;
            this.objectData = string.Empty;
        }

        public string ObjectDesc {
            get {
                return this.objectDesc;
            }
        }

        public string ObjectData {
            get {
                return this.objectData;
            }
        }

        /// <summary>
        /// Sets the data from Hastable data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void SetData(Hashtable data) {
            // Sets the inherited ID and timestamps along with the two strings, reading each value
            // by its response key.
            this.ID = PR_Utility.ParseInt(data, "id");
            this.objectDesc = PR_Utility.ParseString(data, "object_desc");
            this.objectData = PR_Utility.ParseString(data, "object_data");
            this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
            this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
        }

        /// <summary>
        /// Writes the raw response text of a list request to the log and returns 0.
        /// </summary>
        int CallbackPrefsList(WWW www) {
            Debug.Log("Gamer Prefs List : " + www.text);
            return 0;
        }
    }
}
