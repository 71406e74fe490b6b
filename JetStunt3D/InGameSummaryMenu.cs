/*
 * Shows the end-of-level summary inside a level and turns its actions into scene loads. The
 * summary box rises from y -0.5 to 0.5 with an elastic ease, and SummaryBox.Initialise receives
 * this menu's gameObject. Restart and Continue fade to black and reload the current scene after
 * the fade time; Exit fades and loads the Menu scene. When ButtonDestroyed arrives for this menu,
 * it also restores a time scale of 1 and clears the paused flag.
 */
using UnityEngine;

public class InGameSummaryMenu : InGameMenu {

	private QuadBase SummaryBox;

	public InGameSummaryMenu ()
	{
	}

	public override void Initialise()
	{
		bActive = false;

		SummaryBox = UIManager.instance.CreateBaseObject(TransitionType.Movement,
		                                                 MenuResources.SummaryBox,
		                                                 new Vector3(0.5f,-0.5f,-5f),
		                                                 new Vector3(0.5f,0.5f,-5f),
		                                                 LeanTweenType.easeOutElastic,
		                                                 GlobalVariables.transitionTime,
		                                                 0f);

		SummaryBox.GetComponent<SummaryBox>().Initialise(gameObject);
	}

	
	private void Update()
	{
		// Escape acts as Exit, except while a popup box is showing.
		if(Input.GetKeyDown(KeyCode.Escape) && !GlobalVariables.bShowingPopupBox)
		{
			if(InGameMenuSystem.instance.currentMenu == EMenu.SummaryMenu)
			{
				onSummaryExit();
			}
		}
	}
	
	public override void Destroy()
	{
		if(bActive)
		{
			SummaryBox.Destroy();
		}
	}
	
	public override void Delete()
	{
		bActive = false;
		Destroy(SummaryBox);
	}

	public void onSummaryRestart()
	{	
		// Continue and Restart reload the same scene, and this decrement is their only difference.
		// After a win, Restart therefore loads curLevel one lower than Continue would.
		if(LevelBehaviors.bLevelWon)
		{
			GlobalVariables.curLevel--;
		}

		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,GlobalVariables.transitionTime);
		
		// The load waits 0.1 s beyond the fade duration so the fade finishes first; for a
		// transitionTime of 0.5 the reload runs at 0.6 s.
		Invoke("RestartLevel",GlobalVariables.transitionTime+0.1f);
	}

	public void onSummaryContinue()
	{	
		print ("Next Level : " + GlobalVariables.curLevel);
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,GlobalVariables.transitionTime);
		Invoke("RestartLevel",GlobalVariables.transitionTime+0.1f);
	}

	public void onSummaryExit()
	{
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,GlobalVariables.transitionTime);
		Invoke("LoadMenu",1f);
	}
	
	#region ICON CLICKED
	public void onFacebookShare()
	{
		// It posts only while NorlaNo.AldaRex reports a valid session; otherwise the tap does
		// nothing.
		if(NorlaNo.AldaRex.IsSessionValid())
		{
			string ImageUrl = "https://images.example/games/stunt/Icon_256x256.png";
			string description = "JetStunt3D is an 3D stunt game with where the pilot will have to pass through the rings of different sizes and shapes without hitting to the obstacles.";
			string name = "I just completed a stunt level in the fun JetStunt game. Come here and play with me.";

			NorlaNo.AldaRex.FacebookPostDialog("me", name, "Level " + GlobalVariables.curLevel, description, Config_Links.GetStoreLink(), ImageUrl, description);
		}
	}
	#endregion

	//////////////////////////////////////////
	// EVENT LISTENER
	//////////////////////////////////////////
	#region EVENT LISTENER
	void OnEnable ()
    {
        Messenger<bool>.AddListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.AddListener("ButtonInitialised", OnButtonInitialised);
        
    }
	void OnDisable ()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.RemoveListener("ButtonInitialised", OnButtonInitialised);
    }
	
	public void OnButtonDestroyed (bool changed)
	{		
		if(InGameMenuSystem.instance.currentMenu == EMenu.SummaryMenu && bActive)
		{
			Delete();
			ChangeToNextMenu(nextMenu);
			Time.timeScale = 1f;
			GlobalVariables.bGamePaused = false;
		}
	}

	public void OnButtonInitialised (bool changed)
	{		
		bActive = true;
	}
	#endregion

	private void LoadMenu()
	{
		GlobalVariables.bGamePaused = false;
		Application.LoadLevel("Menu");
	}
	private void RestartLevel()
	{
		// The interstitial is shown only when it is already cached. The scene reload follows in
		// the same call either way.
		if(AdsManager.instance.HasCacheInterstitial("gamestart",false))
		{
			AdsManager.instance.ShowAds("gamestart",false);
		}
		
		GlobalVariables.bGamePaused = false;
		Application.LoadLevel(Application.loadedLevel);
	}

}
