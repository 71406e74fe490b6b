/*
 * Draws one IMGUI button that asks a new PelteRia_Campaign for the app list and logs the name of
 * each app in the response.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using RaldeVio;

public class TestPelteRia : MonoBehaviour {

	void OnGUI()
	{
		if (GUILayout.Button("Get App List", new GUILayoutOption[0]))
        {
			PelteRia_Campaign campaign = new PelteRia_Campaign();
			campaign.GetAppList(CallbackAppList);
        }
	}

	/// <summary>
	/// A body that is not a JSON array is logged as raw text; otherwise each element is loaded into
	/// a PelteRia_App and its Name logged; 0 is returned on every path.
	/// </summary>
	int CallbackAppList(WWW www)
    {
		if (www.error == null)
		{
			if (!(MiniJSON.jsonDecode(www.text) is ArrayList))
			{

				Debug.Log(www.text);
				return 0;
			}

            ArrayList arData = (ArrayList)MiniJSON.jsonDecode(www.text);
            foreach (Hashtable tbApp in arData)
            {
				PelteRia_App app = new PelteRia_App();
				app.SetData(tbApp);
				
				Debug.Log(app.Name);
			}
        }
        else
        {
            Debug.Log(www.error);
        }
		return 0;
    }
}
