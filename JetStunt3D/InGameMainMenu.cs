/*
 * Builds the pause menu as a top layer and three tweened buttons, pausing the music and possibly
 * showing an ad. bActive stays false until a "ButtonInitialised" message arrives, so Escape waits
 * for the entry tweens. Resume starts the buttons' exit with Destroy. The later "ButtonDestroyed"
 * message runs Delete, announces EMenu.None to InGameMenuSystem and lets InGameGUIManager open a
 * menu again. Restart and Exit fade to black and load a scene after a delay.
 */
using UnityEngine;

public class InGameMainMenu : InGameMenu
{
	private QuadButton resumeButton;
	private QuadButton restartButton;
	private QuadButton exitButton;

	private QuadBase Quad_TopLayer;
	
	public override void Initialise()
	{
		bActive = false;

		SoundManager.instance.PauseBackgroundMusic();

		if (GlobalVariables.bAdUnionOn)
		{
			AdsManager.instance.ShowAds("gamepause");
		}

		// Each button moves from its start position to its end position, and both shift up by
		// 0.125 per button, so the end y values are 0.36, 0.485 and 0.61.
		Vector3 startPosition = new Vector3(0.5f, -0.36f, -6.0f);
		Vector3 endPosition = new Vector3(0.5f, 0.36f, -6.0f);

		Vector3 distanceOffset = new Vector3(0.0f, 0.125f, 0.0f);

		string str_InGameResume = "Resume";
		string str_Restart = "Restart";
		string str_ExitGame = "Exit Game";

		Quad_TopLayer = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.Quad_TopLayer, 
		                                                    new Vector3(-0.04f, -1.03f, -5.0f), new Vector3(-0.04f, -0.03f, -5.0f), 
		                                                    LeanTweenType.easeOutElastic, GlobalVariables.transitionTime, 0.0f);

		resumeButton = UIManager.instance.CreateButton(base.gameObject, TransitionType.Movement, MenuResources.btnLarge, startPosition, endPosition, str_InGameResume, LeanTweenType.easeOutElastic, GlobalVariables.transitionTime, 0.0f);
		startPosition += distanceOffset;
		endPosition += distanceOffset;
		restartButton = UIManager.instance.CreateButton(base.gameObject, TransitionType.Movement, MenuResources.btnLarge, startPosition, endPosition, str_Restart, LeanTweenType.easeOutElastic, GlobalVariables.transitionTime, 0.0f);
		startPosition += distanceOffset;
		endPosition += distanceOffset;
		exitButton = UIManager.instance.CreateButton(base.gameObject, TransitionType.Movement, MenuResources.btnLarge, startPosition, endPosition, str_ExitGame, LeanTweenType.easeOutElastic, GlobalVariables.transitionTime, 0.0f);
		startPosition += distanceOffset;
		endPosition += distanceOffset;

		resumeButton.AddEventListener("onMainMenuResume");
		restartButton.AddEventListener("onMainMenuRestart");
		exitButton.AddEventListener("onMainMenuExit");
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!GlobalVariables.bShowingPopupBox)
			{
				if(bActive)
				{
					// Escape resumes only when this menu is current and its buttons have finished
					// appearing.
					if(InGameMenuSystem.instance.currentMenu == EMenu.MainMenu)
					{
						onMainMenuResume();
					}
				}
			}
		}
	}
	
	public override void Destroy()
	{
		// Skipped until the buttons have initialised, and again once Delete has cleared bActive.
		if(bActive)
		{
			Quad_TopLayer.Destroy();
			resumeButton.Destroy();
			restartButton.Destroy();
			exitButton.Destroy();
		}
	}

	public override void Delete()
	{
		bActive = false;
		// Destroy with an argument is Unity's Object.Destroy, which removes the GameObjects; it is
		// not the parameterless override.
		Destroy(Quad_TopLayer.gameObject);
		Destroy(resumeButton.gameObject);
		Destroy(restartButton.gameObject);
		Destroy(exitButton.gameObject);
	}
	
	public void onMainMenuResume()
	{
		Destroy();
		
		// None makes InGameMenuSystem create no new menu when OnButtonDestroyed announces it.
		nextMenu = EMenu.None;

		Time.timeScale = 1.0f;

		SoundManager.instance.PlayBackgroundMusic();
	}
	
	public void onMainMenuRestart()
	{
		// The time scale must be 1 before Invoke, since Invoke runs on scaled time and would never
		// fire while paused.
		Time.timeScale = 1.0f;
		LevelBehaviors.bLevelFinished = true;
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack, GlobalVariables.transitionTime);

		// The extra 0.2 s lets the fade finish before the reload.
		Invoke("ReloadLevel", GlobalVariables.transitionTime + 0.2f);
	}
	
	public void onMainMenuExit()
	{
		Time.timeScale = 1.0f;
		GlobalVariables.bShowAds = true;
		LevelBehaviors.bLevelFinished = true;
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack, GlobalVariables.transitionTime);
		Invoke("LoadMainMenu", GlobalVariables.transitionTime);
	}

	void OnEnable()
	{
		Messenger<bool>.AddListener("ButtonDestroyed", OnButtonDestroyed);
		Messenger<bool>.AddListener("ButtonInitialised", OnButtonInitialised);
	}
	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("ButtonDestroyed", OnButtonDestroyed);
		Messenger<bool>.RemoveListener("ButtonInitialised", OnButtonInitialised);
	}
	
	public void OnButtonDestroyed(bool changed)
	{
		if(InGameMenuSystem.instance.currentMenu == EMenu.MainMenu)
		{
			if(bActive)
			{
				Delete();
				ChangeToNextMenu(nextMenu);
				Time.timeScale = 1.0f;
				GlobalVariables.bGamePaused = false;
				// Pause opens again only once this menu has gone, so the Escape that resumed
				// cannot reopen it in the same frame.
				InGameGUIManager.instance.bActive = true;
			}
		}
	}
	
	public void OnButtonInitialised(bool changed)
	{
		bActive = true;
	}

	public void LoadMainMenu()
	{
		Application.LoadLevel("Menu");
	}

	public void ReloadLevel()
	{
		if(AdsManager.instance.HasCacheInterstitial("gamestart"))
		{
			AdsManager.instance.ShowAds("gamestart");
		}
		// Reloads the current scene; LevelBehaviors' static values are reset again by its
		// InitialiseLevel.
		Application.LoadLevel(Application.loadedLevel);
	}
}
