/*
 * Runs the menu scene. It finds the menu components on its own GameObject, opens the menu stored
 * in GlobalVariables.LastMenu, and opens each following menu when a MenuDestroyed message arrives.
 * currentMenu changes only in CreateMenu, after the new menu's Initialise, so the leaving menu's
 * checks against currentMenu hold until its successor exists. Awake sets up ads and schedules a
 * rating prompt, and Start fades the scene in and shows ads.
 */
using UnityEngine;

public class MenuSystem : MonoBehaviour {

	private MainMenu mainMenu;
	private LevelSelectionMenu levelSelectionMenu;
	private ShopMenu shopMenu;
	private EnvironmentSelectionMenu environmentSelectionMenu;
    private AchievementMenu achievementMenu;
	private MoreGamesMenu moreGamesMenu;
	
	public EMenu currentMenu;
	public EMenu nextMenu;

	// STATIC VARIABLE
	#region STATIC VARIABLE
	
	private static MenuSystem s_Instance = null;  
	
	/// <summary>
	/// Looks the instance up lazily with FindObjectOfType and caches it. If none is found, it logs
	/// a message and returns null.
	/// </summary>
	public static MenuSystem instance   
	{  
		get   
		{  
			if (s_Instance == null)   
			{  
				s_Instance = FindObjectOfType(typeof(MenuSystem)) as MenuSystem;  
				
				if (s_Instance == null)  
					Debug.Log("Could not locate an MenuSystem object. \n " +  
					          "You have to have exactly one MenuSystem in the scene.");  
			}  
			
			return s_Instance;  
		}
	}  
	#endregion

	private bool bRatingBoxShowed;
	
	void Awake () {

		if(PlayerProfile.LifeStartTime == string.Empty)
		{
			PlayerProfile.ClearSavedData();
		}

		bRatingBoxShowed = false;
		AdsManager.instance.InitialiseAds();
		FD_Utility.StartPlayRivals();

		// Runs CheckForRating once, 5 s after Awake.
		Invoke("CheckForRating",5f);
	}

	void Start () {
	
		// All six menu components must sit on this GameObject. A missing one stays null, and
		// CreateMenu would throw for that type.
		mainMenu = gameObject.GetComponent<MainMenu>();
		levelSelectionMenu = gameObject.GetComponent<LevelSelectionMenu>();
		shopMenu = gameObject.GetComponent<ShopMenu>();
		environmentSelectionMenu = gameObject.GetComponent<EnvironmentSelectionMenu>();
        achievementMenu = gameObject.GetComponent<AchievementMenu>();
		moreGamesMenu = gameObject.GetComponent<MoreGamesMenu>();

		GameObject objBack = GameObject.Find("Back_Main");
		objBack.transform.localScale = new Vector3(Utility.GetReverseScaleRatio(),1f,1f);
		
		currentMenu = GlobalVariables.LastMenu;

		CreateMenu(currentMenu);

		// The daily rewards box opens over the menu on the days the profile is due a reward.
		DailyRewardsBox.CheckRewards();

		FadeManager.instance.FadeTo(EFadeType.FadeToNormal,1f);

		
		// The gamestart interstitial is cached if it is absent. It is shown when bReduceAds is
		// off, and shown again when bAdBuddiz is set.
		if(!AdsManager.instance.HasCacheInterstitial("gamestart",true))
		{
			AdsManager.instance.CacheInterstitial("gamestart");
		}
		
		if(!GlobalVariables.bReduceAds)
		{
			AdsManager.instance.ShowAds("gamestart",false);
		}
		
		if(AdsManager.instance.bAdBuddiz)
		{
			AdsManager.instance.ShowAds("gamestart",false);
		}
		
		if(GlobalVariables.bBannerAds)
		{
			AdsManager.instance.HideBannerAds();
			AdsManager.instance.ShowBannerAds(AdUnionBannerPos.POS_RIGHT_TOP);
		}

	}

	private void CheckForRating()
	{
		// Needs CurLevelField at 5 or more and no saved rating. bRatingBoxShowed limits the box to
		// once per MenuSystem instance.
		if(PlayerProfile.CurLevelField >= 5 && !PlayerProfile.Rating && !bRatingBoxShowed)
		{
			bRatingBoxShowed = true;
			RatingBox.Create();
		}
	}

	public void CreateMenu(EMenu type)
	{
		// Types without a case here, such as SummaryMenu, initialise nothing but still become
		// currentMenu.
		switch(type)
		{
            case EMenu.MainMenu :
			{
				mainMenu.Initialise();
                break;
            }
            case EMenu.LevelSelectionMenu :
            {
                levelSelectionMenu.Initialise();
                break;
            }
            case EMenu.ShopMenu :
            {
                shopMenu.Initialise();
                break;
            }
            case EMenu.EnvironmentSelectionMenu :
            {
                environmentSelectionMenu.Initialise();
                break;
            }
            case EMenu.AchievementMenu :
            {
                achievementMenu.Initialise();
                break;
            }
            case EMenu.MoreGamesMenu :
            {
                moreGamesMenu.Initialise();
                break;
            }
		}

		// Achievements are rechecked on every menu switch, including the first one.
		AchievementsManager.instance.CheckAllAchievements();

		currentMenu = type;
	}

	#region Event Listeners
	void OnEnable ()
	{
		Messenger<EMenu>.AddListener("MenuDestroyed", OnMenuDestroyed);
	}
	void OnDisable ()
	{
		Messenger<EMenu>.RemoveListener("MenuDestroyed", OnMenuDestroyed);
	}

	public void OnMenuDestroyed (EMenu type)
	{		
		// The next menu is built only after the previous one has deleted its objects and broadcast
		// MenuDestroyed.
		CreateMenu(type);
	}
	#endregion
}
