/*
 * Panel that slides up from below the screen and lists other apps fetched through
 * RaldeVio.PelteRia_Campaign. Start requests the app list and counts one showing. CallbackAppList
 * decodes the JSON reply and creates a MoreGameItem row under SpawnPoint for each app that has a
 * store URL, spacing the rows by a fixed offset. It then tells the VerticalScroller to recompute
 * its limit. HasCached turns true once a reply that decodes to a JSON array has arrived.
 */
using UnityEngine;
using System.Collections;

public class MoreGamesBox : MonoBehaviour {
		
	bool bCached = false;
		
	public Transform SpawnPoint;
	
	public tk2dTextMesh txtLoading;
	
	ArrayList pelteRiaItemsList;
	
	public bool HasCached
	{
		get
		{
			return bCached;
		}
	}
	
	/// <summary>
	/// Spawns the box at the same off-screen position that Hide returns it to, so Show can slide it
	/// to the centre.
	/// </summary>
	public static void Create()
	{
		GameObject obj = (GameObject)Instantiate(MenuResources.MoreGamesBox, Utility.ScreenToWorldPoint(new Vector3(0.5f, -0.6f, -15f)), Quaternion.identity);
		
		MoreGamesBox box = obj.GetComponent<MoreGamesBox>();
			
		box.Show();
	}
	
	// Use this for initialization
	void Start () {
		
		pelteRiaItemsList = new ArrayList();	
		
		RaldeVio.PelteRia_Campaign adxCampaign = new RaldeVio.PelteRia_Campaign();
		adxCampaign.GetAppList(CallbackAppList);
		
		RaldeVio.PelteRia_Analytics adxAnalytics = new RaldeVio.PelteRia_Analytics();
		adxAnalytics.IncreaseShowedCount(null);
		
	}
	
	public void Show()
	{
		TweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.5f, 0.5f, -15f), LeanTweenType.easeOutQuart, GlobalVariables.transitionTime, 0, true);
	}
	
	public void Hide()
	{
		TweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.5f, -0.6f, -15f), LeanTweenType.easeInQuart, GlobalVariables.transitionTime, 0, true);
		// The destroy waits one transition time so the slide-out finishes first.
		Destroy(this.gameObject, GlobalVariables.transitionTime);
	}
	
	/// <summary>
	/// More Games Callback function
	/// </summary>
	private int CallbackAppList(WWW www)
	{
		// Empties the list from any earlier call, so a repeated callback doesn't add the same apps
		// twice.
		if(pelteRiaItemsList != null)
		{
			pelteRiaItemsList.Clear();
		}
		else
		{
			pelteRiaItemsList = new ArrayList();
		}
		
		if(SpawnPoint == null) {
			return 0;
		}
		
		if (www.error == null)
		{		
			// A reply that isn't a JSON array is logged and ignored, and the loading text stays on
			// screen.
			if(!(MiniJSON.jsonDecode(www.text) is ArrayList))
			{
				Debug.Log(www.text);
				return 0;
			}
			
			bCached = true;
			ArrayList list = (ArrayList)MiniJSON.jsonDecode(www.text);
		
			Vector3 curPosition = SpawnPoint.position;
			// Each kept row sits one offset beyond the previous one; apps without a store URL take
			// no slot. For example, with three apps where the second has no URL, rows go at
			// SpawnPoint and SpawnPoint + offset.
			Vector3 offset = Utility.ScreenToWorldPoint(new Vector3(0.0f, 0.15f, 0.0f));
			foreach (Hashtable ht in list)
			{
				RaldeVio.PelteRia_App app = new RaldeVio.PelteRia_App();
				app.SetData(ht);

				if(app.StoreURL != string.Empty)
				{
					//create Object prefab 
					GameObject _prefab = (GameObject)Instantiate(MenuResources.MoreGameItem, curPosition, Quaternion.identity);
				
					_prefab.GetComponent<MoreGameItem>().Initialise(app);
					_prefab.transform.parent = SpawnPoint;
					
					curPosition = curPosition + offset;
				
					pelteRiaItemsList.Add(app);
				}
			}
			
			txtLoading.text = string.Empty;
			txtLoading.Commit();
			
			// Runs after every row has been parented, so the scroller's limit covers all of them.
			SpawnPoint.GetComponent<VerticalScroller>().CalculateMaxPosition();
		
		}
		else {
			
			txtLoading.text = "Error!";
			txtLoading.Commit();
			
			Debug.Log (www.error);
		}
		
		return 0;
	}

}
