/*
 * Shows the achievements box with a back button, and returns to the main menu. Initialise slides
 * both objects in and leaves bActive false until a ButtonInitialised message arrives. Destroy then
 * starts their exit transitions. A later ButtonDestroyed message makes OnButtonDestroyed delete
 * the objects and broadcast nextMenu through ChangeToNextMenu. Escape and the back button both
 * take this route.
 */
using UnityEngine;

public class AchievementMenu : Menu {

	private QuadButton btnBack;
	private QuadBase AchievementsBox;

	public AchievementMenu ()
	{
	}
	
	public override void Initialise()
	{
		bActive = false;
		
		Vector3 offset = Utility.GetOffsetPos();
		
		// The box moves from x 1.5 to x 0.5 at a fixed y and z. The back button drops from y 1.2
		// to y 0.93, shifted by the screen offset.
		AchievementsBox = UIManager.instance.CreateBaseObject(TransitionType.Movement,
		                                                   MenuResources.AchievementsBox,
		                                                   new Vector3(1.5f,0.5f,-1f),
		                                                   new Vector3(0.5f,0.5f,-1f),
		                                                   LeanTweenType.easeOutQuart,
		                                                   GlobalVariables.transitionTime,
		                                                   0f);
		
		btnBack = UIManager.instance.CreateButton(gameObject,TransitionType.Movement,
		                                               MenuResources.btnRounded,
		                                               new Vector3(0.05f,1.2f,-11f),
		                                               new Vector3(0.05f,0.93f,-11f)+offset,
		                                               string.Empty,
		                                               LeanTweenType.easeOutQuart,
		                                               GlobalVariables.transitionTime,
		                                               0f);
		
		btnBack.ActivateIcon(IconType.Icon_Back);
		btnBack.AddEventListener("onBack");
	}
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && bActive)
		{
			if(MenuSystem.instance.currentMenu == EMenu.AchievementMenu)
			{
				// Destroy does not read nextMenu; only OnButtonDestroyed does, so setting it after
				// Destroy still decides the next menu.
				Destroy();
				nextMenu = EMenu.MainMenu;
			}
		}
	}
	
	public override void Destroy()
	{
		if(bActive)
		{
			if(MenuSystem.instance.currentMenu == EMenu.AchievementMenu)
			{
				AchievementsBox.EaseType = LeanTweenType.easeInQuart;
				AchievementsBox.Destroy();
				
				btnBack.EaseType = LeanTweenType.easeInQuart;
				btnBack.Destroy();
			}
		}
	}
	
	public override void Delete()
	{
		bActive = false;
		Destroy(AchievementsBox.gameObject);
		Destroy(btnBack.gameObject);
	}
	
	#region ICON CLICKED
	public void onBack()
	{
		Destroy();
		nextMenu = EMenu.MainMenu;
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
		// Every menu component on this object hears ButtonDestroyed, and the currentMenu check
		// keeps the others from reacting. Delete clears bActive, so a second message does nothing
		// here.
		if(bActive && MenuSystem.instance.currentMenu == EMenu.AchievementMenu)
		{
			Delete();
			ChangeToNextMenu(nextMenu);
		}
	}

	public void OnButtonInitialised (bool changed)
	{		
		bActive = true;
	}
	#endregion

	
}
