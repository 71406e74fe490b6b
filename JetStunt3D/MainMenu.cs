/*
 * Builds the main menu screen and routes its buttons. Play, Achievements and More Games leave
 * through the shared exit transition; Shop, Tutorials, Info, Rate and the Facebook button act
 * without leaving. Initialise shows the player info box and slides in the planes, logo, buttons
 * and speaker control, each with its own start, target and delay. Destroy hides the info box and
 * eases everything out, and the ButtonDestroyed message then deletes the objects and sends
 * nextMenu to MenuSystem. Escape and the exit button open a quit confirmation box, and
 * bMessageBoxShowed keeps it to one box at a time.
 */
using UnityEngine;

public class MainMenu : Menu {

	private QuadButton btnPlay;
	private QuadButton btnTutorial;
	private QuadButton btnMoreGames;
	private QuadButton btnFBLogin;
	private QuadButton btnRate;
	private QuadButton btnExit;
	private QuadButton btnShop;
    private QuadButton btnAchievement;
	private QuadButton btnInfo;
	
	private QuadBase Planes;
	private QuadBase GameLogo;
	private QuadBase btnSpeaker;

	private GameObject objMessageBox;


	private int tapCountCoin;
	/// <summary>
	/// Counts taps on empty areas while the main menu is current and active; see onClicked.
	/// </summary>
	private int tapCountLevel;
	/// <summary>
	/// Set when the quit box opens and cleared by the box's hide or close handlers. Update ignores
	/// Escape while it is set.
	/// </summary>
	private bool bMessageBoxShowed = false;

	public MainMenu ()
	{

	}
	
	public override void Initialise()
	{
		bActive = false;

		PlayerInfoBox.instance.Show();
		
		Vector3 offset = Utility.GetOffsetPos();
		// Items on the right side add offsetNag, the negated offset, and items on the left add
		// offset, so the two groups shift in opposite directions.
		Vector3 offsetNag = -offset;
		
		// The planes travel from (-0.29,-0.3) to (0.29,0.49). Their 0.5 s delay is the longest
		// here, so they start moving last.
		Planes = UIManager.instance.CreateBaseObject(TransitionType.Movement,
		                                         MenuResources.Planes,
		                                         new Vector3(-0.29f,-0.3f,-1f),
		                                         new Vector3(0.29f,0.49f,-1f)+offset,
		                                         LeanTweenType.easeOutQuart,
		                                         GlobalVariables.transitionTime,
		                                         0.5f);
		
		GameLogo = UIManager.instance.CreateBaseObject(TransitionType.Movement,
		                                         MenuResources.GameLogo,
		                                         new Vector3(1.3f,0.22f,-1f),
		                                         new Vector3(0.76f,0.22f,-1f)+offsetNag,
		                                         LeanTweenType.easeOutQuart,
		                                         GlobalVariables.transitionTime,
		                                         0f);
		
		// cPos and desPos step through a column, with each step adding 0.15 to y. Play, Tutorials
		// and More Games land at y 0.44, 0.59 and 0.74, and their delays of 0.1, 0.2 and 0.3
		// stagger their entry.
		Vector3 cPos = new Vector3(1.85f,0.44f,-1f);
		Vector3 desPos = new Vector3(0.85f,0.44f,-1f)+offsetNag;
		Vector3 addPos = new Vector3(0f,0.15f,0f);
		
		btnPlay = UIManager.instance.CreateButton(gameObject,
		                                          TransitionType.Movement,
		                                          MenuResources.btnLarge,
		                                          cPos,
		                                          desPos,
		                                          "Play",
		                                          LeanTweenType.easeOutQuart,
		                                          GlobalVariables.transitionTime,
		                                          0.1f);
		cPos+=addPos;
		desPos+=addPos;
		
		btnTutorial = UIManager.instance.CreateButton(gameObject,
		                                              TransitionType.Movement,
		                                              MenuResources.btnLarge,
		                                              cPos,
		                                              desPos,
		                                              "Tutorials",
		                                              LeanTweenType.easeOutQuart,
		                                              GlobalVariables.transitionTime,
		                                              0.2f);	
		cPos+=addPos;
		desPos+=addPos;
		
        btnMoreGames = UIManager.instance.CreateButton(gameObject,
                                                      TransitionType.Movement,
                                                      MenuResources.btnLarge,
                                                      cPos,
                                                      desPos,
                                                      "More Games",
                                                      LeanTweenType.easeOutQuart,
                                                      GlobalVariables.transitionTime,
                                                      0.3f);
        cPos+=addPos;
        desPos+=addPos;	
		
		btnFBLogin = UIManager.instance.CreateButton(gameObject,
		                                                TransitionType.Movement,
		                                                MenuResources.btnFacebook,
		                                                new Vector3(1.57f,0.74f,-1f),
		                                                new Vector3(0.57f,0.74f,-1f)+offsetNag,
		                                                "Login",
		                                                LeanTweenType.easeOutQuart,
		                                                GlobalVariables.transitionTime,
		                                                0.3f);
		
		// In the second row, addPos steps 0.09 along x. Shop lands at x 0.94, and subtracting
		// addPos places Achievements at 0.85 and the speaker at 0.76, before offsetNag is added.
		cPos = new Vector3(1.2f,0.89f,-1f);
		desPos = new Vector3(0.94f,0.89f,-1f)+offsetNag;
		addPos = new Vector3(0.09f,0f,0f);
		
		// The rate button has its own fixed positions and an elastic ease, so it overshoots and
		// then settles on arrival.
		btnRate = UIManager.instance.CreateButton(gameObject,
		                                               TransitionType.Movement,
		                                               MenuResources.btnRate,
		                                               new Vector3(-0.2f,0.87f,-1f),
		                                               new Vector3(0.12f,0.87f,-1f)+offset,
		                                               "Rate Us",
		                                               LeanTweenType.easeOutElastic,
		                                               GlobalVariables.transitionTime,
		                                               0.3f);
		
		btnShop = UIManager.instance.CreateButton(gameObject,
		                                               TransitionType.Movement,
		                                               MenuResources.btnRounded,
		                                               cPos,
		                                               desPos,
		                                               string.Empty,
		                                               LeanTweenType.easeOutQuart,
		                                               GlobalVariables.transitionTime,
		                                               0f);
		
		cPos-=addPos;
		desPos-=addPos;
		
		btnAchievement = UIManager.instance.CreateButton(gameObject,
                                                        TransitionType.Movement,
                                                        MenuResources.btnRounded,
                                                        cPos,
                                                        desPos,
		                                               	string.Empty,
		                                               	LeanTweenType.easeOutQuart,
                                                        GlobalVariables.transitionTime,
                                                        0f);

        cPos -= addPos;
        desPos -= addPos;	

		// The speaker is created as a plain base object, so it gets no event listener here.
		// Destroy and Delete still treat it like the buttons.
		btnSpeaker = UIManager.instance.CreateBaseObject(TransitionType.Movement,
                                                        MenuResources.btnMusic,
                                                        cPos,
                                                        desPos,
		                                               	LeanTweenType.easeOutQuart,
                                                        GlobalVariables.transitionTime,
                                                        0f);

        cPos -= addPos;
        desPos -= addPos;	
		
		btnShop.ActivateIcon(IconType.Icon_Shop);
        btnAchievement.ActivateIcon(IconType.Icon_Achievement);
		
		// These strings match the handler names in the ICON CLICKED region below.
		btnPlay.AddEventListener("onPlay");
		btnTutorial.AddEventListener("onTutorial");
		btnMoreGames.AddEventListener("onMoreGames");
		btnFBLogin.AddEventListener("onFBLogin");
		btnRate.AddEventListener("onRate");
		btnShop.AddEventListener("onShop");
		btnAchievement.AddEventListener("onAchievement");
		
		cPos = new Vector3(-0.2f,0.07f,-5f);
		desPos = new Vector3(0.05f,0.07f,-5f)+offset;
		
		btnExit = UIManager.instance.CreateButton(gameObject,
		                                               TransitionType.Movement,
		                                               MenuResources.btnRounded,
		                                               cPos,
		                                               desPos,
		                                               string.Empty,
		                                              LeanTweenType.easeOutQuart,
		                                               GlobalVariables.transitionTime,
		                                               0f);			
		// This steps 0.09 along x from the exit button, so the info button starts at x -0.11 and
		// lands at x 0.14 plus offset.
		cPos+=addPos;
		desPos+=addPos;
		
		btnExit.ActivateIcon(IconType.Icon_Exit);
		btnExit.AddEventListener("onExit");

        // With banner ads on, the info button lands 0.15 higher in y. Otherwise it uses the target
        // from the step above.
        if (GlobalVariables.bBannerAds)
		{
			btnInfo = UIManager.instance.CreateButton(gameObject,
                                                          TransitionType.Movement,
                                                          MenuResources.btnRounded,
                                                          cPos,
                                                          desPos+new Vector3(0f,0.15f,0f),
                                                          string.Empty,
                                                          LeanTweenType.easeOutQuart,
                                                          GlobalVariables.transitionTime,
                                                          0f);	
		}
		else
		{
			btnInfo = UIManager.instance.CreateButton(gameObject,
                                                          TransitionType.Movement,
                                                          MenuResources.btnRounded,
                                                          cPos,
                                                          desPos,
                                                          string.Empty,
                                                          LeanTweenType.easeOutQuart,
                                                          GlobalVariables.transitionTime,
                                                          0f);	
		}
		
		btnInfo.ActivateIcon(IconType.Icon_Info);
		btnInfo.AddEventListener("onInfo");

		// If a session is already valid when the menu opens, the button shows Log out straight
		// away.
		if(NorlaNo.AldaRex.IsSessionValid())
		{
			btnFBLogin.Text = "Log out";
		}
	}
	
	private void Update()
	{
		// Escape needs no popup showing and no quit box already open. The inner check also needs
		// this menu to be current and active, because every menu component on the object runs
		// Update.
		if(Input.GetKeyDown(KeyCode.Escape) && !GlobalVariables.bShowingPopupBox && !bMessageBoxShowed)
		{
			if(MenuSystem.instance.currentMenu == EMenu.MainMenu && bActive)
			{
				// When bAdUnionOn is set, a gameexit ad is shown alongside the quit box, as onExit
				// also does.
				if(GlobalVariables.bAdUnionOn)
				{
					AdsManager.instance.ShowAds("gameexit",false);
				}
				bMessageBoxShowed = true;

				MessageBox.Create(gameObject,"Warning!","Are you sure you want to quit the application?",MessageBoxType.OK_CANCEL,2f);
			}
		}
	}

	/// <summary>
	/// Clears both the global popup flag and the local guard, so Escape can open the quit box
	/// again.
	/// </summary>
	private void OnMessageBoxHide(GameObject obj)
	{
		GlobalVariables.bShowingPopupBox = false;
		bMessageBoxShowed = false;
	}
	
	public override void Destroy()
	{
		if(bActive)
		{
			// The player info box is hidden here, at the start of the exit, not in Delete.
			PlayerInfoBox.instance.Hide();

			// Every ease switches to easeInQuart before Destroy, so objects leave slowly at first
			// and then speed up, the reverse of their easeOut entries.
			Planes.EaseType = LeanTweenType.easeInQuart;
			GameLogo.EaseType = LeanTweenType.easeInQuart;
			
			btnPlay.EaseType = LeanTweenType.easeInQuart;
			btnTutorial.EaseType = LeanTweenType.easeInQuart;
			btnMoreGames.EaseType = LeanTweenType.easeInQuart;
            btnAchievement.EaseType = LeanTweenType.easeInQuart;
			btnFBLogin.EaseType = LeanTweenType.easeInQuart;
			btnRate.EaseType = LeanTweenType.easeInQuart;
			btnShop.EaseType = LeanTweenType.easeInQuart;
			btnSpeaker.EaseType = LeanTweenType.easeInQuart;
			btnInfo.EaseType = LeanTweenType.easeInQuart;

			Planes.Destroy();
			GameLogo.Destroy();
			btnPlay.Destroy();
			btnTutorial.Destroy();
			btnMoreGames.Destroy();
            btnAchievement.Destroy();
			btnFBLogin.Destroy();
			btnRate.Destroy();
			btnShop.Destroy();
			btnSpeaker.Destroy();
			btnInfo.Destroy();
			
			// Unity's object truth test is false for a null or destroyed reference, so the exit
			// button is handled only while it still exists.
			if(btnExit)
			{
				btnExit.EaseType = LeanTweenType.easeInQuart;
				btnExit.Destroy();
			}
		}
	}
	
	public override void Delete()
	{
		// bActive is cleared first, so later Escape presses and ButtonDestroyed messages no longer
		// reach this menu's exit logic.
		bActive = false;
		Destroy(Planes.gameObject);
		Destroy(GameLogo.gameObject);
		Destroy(btnPlay.gameObject);
		Destroy(btnTutorial.gameObject);
		Destroy(btnMoreGames.gameObject);
        Destroy(btnAchievement.gameObject);
		Destroy(btnFBLogin.gameObject);
		Destroy(btnRate.gameObject);
		Destroy(btnShop.gameObject);
		Destroy(btnSpeaker.gameObject);
		Destroy(btnInfo.gameObject);
		
		if(btnExit)
		{
			Destroy(btnExit.gameObject);
		}
		
	}
	
	
	#region ICON CLICKED
	/// <summary>
	/// Play only starts the exit and sets nextMenu. Environment selection is created once
	/// ButtonDestroyed arrives.
	/// </summary>
	void onPlay()
	{
		Destroy();
		nextMenu = EMenu.EnvironmentSelectionMenu;

	}

	/// <summary>
	/// Shop, Tutorials and Info open a box over the menu without calling Destroy, so the menu stays
	/// active behind it.
	/// </summary>
	void onShop()
	{
		StoreBox.Create();
	}
	
	void onAchievement()
	{
        Destroy();
		nextMenu = EMenu.AchievementMenu;
	}
	
	void onMoreGames()
	{		
		Destroy();
		nextMenu = EMenu.MoreGamesMenu;
	}

	/// <summary>
	/// Initialise runs on every tap. With a valid session, the tap logs out: the label becomes Log
	/// in, the stored profile picture is cleared and the player info box is refreshed before
	/// logout. Otherwise it requests gamer info, and OnFBProfileLoaded relabels the button once
	/// that message arrives.
	/// </summary>
	void onFBLogin()
	{
		NorlaNo.AldaRex.Initialise();
		if(NorlaNo.AldaRex.IsSessionValid())
		{
			btnFBLogin.Text = "Log in";
			NorlaNo.PR_Facebook.profilePicture = null;
			PlayerInfoBox.instance.UpdateProfilePicture();
			NorlaNo.AldaRex.LogoutFacebook();
		}
		else
		{
			NorlaNo.AldaRex.GetGamerInfo(true);
		}
	}

	void onTutorial()
	{
		TutorialsBox.Create();
	}

	
	/// <summary>
	/// Sets bMessageBoxShowed so Escape cannot open a second quit box while this one is up.
	/// </summary>
	void onExit()
	{
		if(GlobalVariables.bAdUnionOn)
		{
			AdsManager.instance.ShowAds("gameexit",false);
		}
		bMessageBoxShowed = true;
		MessageBox.Create(gameObject,
		                  "Warning!",
		                  "Are you sure you want to quit the application?",
		                  MessageBoxType.OK_CANCEL,
		                  2f);
	}

	/// <summary>
	/// Opens the store link from Config_Links.GetStoreLink through Application.OpenURL.
	/// </summary>
	void onRate()
	{
		Application.OpenURL(Config_Links.GetStoreLink());
	}


	void onInfo()
	{
		CreditsBox.Create();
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
		
        Messenger<bool>.AddListener("FBProfileLoaded", OnFBProfileLoaded);
		
		Messenger<TouchInfo>.AddListener("ClickOnEmptyArea",onClicked);
    }
	void OnDisable ()
    {
		Messenger<bool>.RemoveListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.RemoveListener("ButtonInitialised", OnButtonInitialised);
		
        Messenger<bool>.RemoveListener("FBProfileLoaded", OnFBProfileLoaded);
		
		Messenger<TouchInfo>.RemoveListener("ClickOnEmptyArea",onClicked);
    }
	
	void OnFBProfileLoaded(bool val)
	{
		// The label changes only while the main menu is current and active, and only if the button
		// still exists.
		if(MenuSystem.instance.currentMenu == EMenu.MainMenu && bActive)
		{
			if(btnFBLogin)
			{
				btnFBLogin.Text = "Log out";	
			}
		}
	}
	
	/// <summary>
	/// Taps on empty parts of the main menu are counted; in a development build the tenth tap resets
	/// the count and opens every level, so a release build keeps the player's progress.
	/// </summary>
	void onClicked(TouchInfo touchInfo)
	{
		if(MenuSystem.instance.currentMenu == EMenu.MainMenu && bActive)
		{
			tapCountLevel++;
			
			if(tapCountLevel>=10 && Debug.isDebugBuild)
			{
				tapCountLevel = 0;
				
				PlayerProfile.CurLevelField = 12;
				PlayerProfile.CurLevelForest = 12;
				PlayerProfile.CurLevelOcean = 12;
				PlayerProfile.CurLevelDesert = 12;
			}
		}
	}

	
	public void OnButtonDestroyed (bool changed)
	{		
		// This also runs for ButtonDestroyed messages from other menus. The currentMenu and
		// bActive checks make only a leaving main menu act.
		if(MenuSystem.instance.currentMenu == EMenu.MainMenu && bActive)
		{
			print ("Next Menu to create : " + nextMenu);
			
			Delete();
			ChangeToNextMenu(nextMenu);
		}
	}

	public void OnButtonInitialised (bool changed)
	{		
		bActive = true;
	}

	/// <summary>
	/// OK in the quit box quits the application. Close only clears the local guard and leaves
	/// bShowingPopupBox to OnMessageBoxHide.
	/// </summary>
	void OnMessageBoxOKClicked(GameObject obj)
	{
		print ("Quitting application");
		Application.Quit();
	}
	
	void OnMessageBoxCloseClicked(GameObject obj)
	{
		print ("Exiting Message box");
		bMessageBoxShowed = false;
	}
	#endregion
	


}
