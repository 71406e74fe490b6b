/*
 * Bottom-of-screen panel that shows the player's name, coin count and profile picture. The static
 * instance property finds the scene's copy on first use and caches it, and the cache is cleared on
 * quit. Start fills the name ("Guest" when PR_Facebook has no gamer) and the picture from
 * PR_Facebook. When the profile load succeeds, fbProfileSucceedEvent saves the gamer info,
 * refreshes the name and picture, and broadcasts FBProfileLoaded. The coin text changes only when
 * UpdateCoins is called.
 */
using UnityEngine;
using NorlaNo;

public class PlayerInfoBox : PR_Object {
	
	static PlayerInfoBox s_Instance = null;
	public static PlayerInfoBox instance
	{
		get
		{
			// Searches the scene only while nothing is cached; if no copy is found it logs and
			// returns null, so callers must handle null.
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(PlayerInfoBox)) as PlayerInfoBox;
			
				if(s_Instance == null)
				{
					Debug.Log("Could not locate an PlayerInfoBox object. \n You have to have exactly one PlayerInfoBox in the scene.");
				}
			}
		
			return s_Instance;
		}
	}
	
	public GameObject profilePicture;
	
	public tk2dTextMesh txtCoins;
	public tk2dTextMesh txtName;
	

	void OnApplicationQuit()
	{
		// Drops the static reference on quit so it doesn't point at a destroyed object.
		s_Instance = null;
	}
	
	// Use this for initialization
	void Start () {
		
		if(PR_Facebook.profilePicture != null)
		{
			print("FB Score loaded and set the profile picture only");
			profilePicture.renderer.material.mainTexture = PR_Facebook.profilePicture;
		}
		
		if(PR_Facebook.prGamer == null)
		{
			txtName.text = "Guest";
		}
		else
		{
			txtName.text = PR_Facebook.prGamer.Name;
   		}
		
		txtName.Commit();
		
		UpdateCoins();
	}
	
	public void Show()
	{
		if(GlobalVariables.bBannerAds == true)
		{
			// Uses a higher resting position when GlobalVariables.bBannerAds is set.
			TweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.63f, 0.16f, -5f), LeanTweenType.easeOutQuart, GlobalVariables.transitionTime, 0, true);
		}
		else
		{
			TweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.5f, 0f, -5f), LeanTweenType.easeOutQuart, GlobalVariables.transitionTime, 0, true);
		}
	}
	
	public void Hide()
	{
		TweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.5f, -0.3f, -1f), LeanTweenType.easeInQuart, GlobalVariables.transitionTime, 0, true);
	}
	
	public void UpdateCoins()
	{
		txtCoins.text = PlayerProfile.Coins.ToString();
		txtCoins.Commit();
	}
	
	public void UpdateProfilePicture()
	{
		profilePicture.renderer.material.mainTexture = PR_Facebook.profilePicture;
	}
	
	protected override void OnScriptEnable()
	{
		
	}
	
	protected override void OnScriptDisable()
	{
		
	}
	
	protected override void fbProfileSucceedEvent(string message)
	{
		Debug.Log("Gamer Profile successfully loaded and saving them into prefs");
		
		AldaRex.SaveGamerInfo(true);
		
		profilePicture.renderer.material.mainTexture = PR_Facebook.profilePicture;

		txtName.text = PR_Facebook.prGamer.Name;	
		txtName.Commit();
		
		Messenger<bool>.Invoke("FBProfileLoaded", true);
	}

}
