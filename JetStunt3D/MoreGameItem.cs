/*
 * Shows one app in the more-games list. MoreGamesBox creates each row and calls Initialise, which
 * shows the app's name and description and starts an icon download. The Get button opens the app's
 * store page when a URL is set, and counts a click.
 */
using UnityEngine;

public class MoreGameItem : MonoBehaviour {
	
	public GameObject Icon;
	
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtDescription;
	
	public QuadButton btnInstall;
	
	RaldeVio.PelteRia_App app;
	
	// Use this for initialization
	void Start () {
		
		btnInstall.SetListenerObject(gameObject);
		btnInstall.AddEventListener("OnInstall");
		btnInstall.Text = "Get";
	}
		
	public void Initialise(RaldeVio.PelteRia_App app)
	{
		this.app = app;
		
		txtName.text = app.Name;
		txtDescription.text = app.Description;
		
		txtName.Commit();
		txtDescription.Commit();
		
		print(app.IconURL);
		// A picture is requested only when an icon URL is present; CallbackPicture applies it when
		// the download ends.
		if(app.IconURL != string.Empty)
		{
			PelteRia_Connector.Instance.DownloadPicture(app.IconURL, CallbackPicture);
		}
	}
	
	void OnInstall()
	{
		print("Store URL : " + app.StoreURL);
		
		if(app.StoreURL != string.Empty)
		{
			Application.OpenURL(app.StoreURL);
		}
		
		RaldeVio.PelteRia_Analytics adxAnalytics = new RaldeVio.PelteRia_Analytics();
		adxAnalytics.IncreaseClickedCount(null);
	}

	private int CallbackPicture(WWW www)
	{
		// The row may be gone before the download finishes, so a missing Icon ends the callback
		// without touching anything.
		if(Icon == null) {
			return 0;
		}
		
		if(www.error == null)
		{
			Icon.renderer.material.mainTexture = www.texture;
		}
		else {
			Debug.Log (www.error);
		}
		
		return 0;
	}
}
