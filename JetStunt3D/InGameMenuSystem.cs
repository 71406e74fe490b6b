/*
 * Owns the in-game menus found on its own GameObject, creates one by EMenu value and records it in
 * currentMenu. A menu announces the next one through the "MenuDestroyed" message, which
 * OnMenuDestroyed turns into another CreateMenu call. Start also fades the scene in, shows
 * tutorials on some Field levels and caches an interstitial ad.
 */
using UnityEngine;

public class InGameMenuSystem : MonoBehaviour 
{
	private static InGameMenuSystem s_Instance = null;
	public static InGameMenuSystem instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof(InGameMenuSystem) ) as InGameMenuSystem;
				if( s_Instance == null )
				{
					Debug.Log( "Could not locate an InGameMenuSystem object. \n You have to have exactly one InGameMenuSystem in the scene." );
				}
			}
			
			return s_Instance;
		}
	}
	
	private InGameMainMenu mainMenu;
	private InGameSummaryMenu summaryMenu;

	[HideInInspector]
	public EMenu currentMenu;
	[HideInInspector]
	public EMenu nextMenu;

	void Start () 
	{
		mainMenu = this.gameObject.GetComponent<InGameMainMenu>();
		summaryMenu = this.gameObject.GetComponent<InGameSummaryMenu>();
		
		currentMenu = EMenu.None;

		// None matches no case, so this only records currentMenu.
		CreateMenu(currentMenu);

		FadeManager.instance.FadeTo(EFadeType.FadeToNormal, 1.0f);
		
		if(GlobalVariables.environmentType == EnvironmentType.Field)
		{
			// Field levels 0, 5 and 6 each open a tutorial box.
			switch(GlobalVariables.curLevel)
			{
				case 0 :
				{
					InGameTutorialBox.Create(TutorialType.Accelerator);
				}
				break;
				case 5 :
				{
					InGameTutorialBox.Create(TutorialType.Dodge);
				}
				break;
				case 6 :
				{
					InGameTutorialBox.Create(TutorialType.Brake);
				}
				break;
			}
		}

		// Caching here lets ReloadLevel show this ad on restart.
		if(!AdsManager.instance.HasCacheInterstitial("gamestart"))
		{
			AdsManager.instance.CacheInterstitial("gamestart");
		}

		if (GlobalVariables.bBannerAds)
		{
			Debug.Log("Not showing banner ads in game");
			// Hidden then shown again, at the bottom right.
			AdsManager.instance.HideBannerAds();
			AdsManager.instance.ShowBannerAds(AdUnionBannerPos.POS_RIGHT_BOTTOM);
		}
	}

	void OnEnable()
	{
		Messenger<EMenu>.AddListener("MenuDestroyed", OnMenuDestroyed);
	}
	
	void OnDisable()
	{
		Messenger<EMenu>.RemoveListener("MenuDestroyed", OnMenuDestroyed);
	}

	public void CreateMenu(EMenu type)
	{
		switch(type)
		{
			case EMenu.MainMenu :
				mainMenu.Initialise();
				break;
			case EMenu.SummaryMenu :
				summaryMenu.Initialise();
				break;
		}
		
		// Set for every type, including ones with no menu, so None clears the current menu.
		currentMenu = type;
	}
	
	public void OnMenuDestroyed(EMenu type)
	{
		CreateMenu(type);
	}
}
