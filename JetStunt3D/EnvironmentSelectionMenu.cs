/*
 * Lets the player pick an environment before choosing a level. Initialise builds the selection box
 * and the back button, and ButtonInitialised enables input. Destroy plays the exit transitions,
 * and ButtonDestroyed deletes the objects and asks MenuSystem for nextMenu. Back or Escape leads
 * to the main menu. An EnvironmentSelected message stores the choice in
 * GlobalVariables.environmentType and leads to level selection.
 */
using UnityEngine;

public class EnvironmentSelectionMenu : Menu {

	private QuadButton btnBack;
	private QuadBase EnvironmentsSelectionBox;

	public EnvironmentSelectionMenu ()
	{
	}
	
	public override void Initialise()
	{
		bActive = false;

		Vector3 offset = Utility.GetOffsetPos();

		// Like the achievements box, this box slides from x 1.5 to x 0.5. It sits at z -20 and the
		// back button at z -26.
		EnvironmentsSelectionBox = UIManager.instance.CreateBaseObject(TransitionType.Movement,
		                                                   MenuResources.EnvironmentsSelectionBox,
		                                                   new Vector3(1.5f,0.5f,-20f),
		                                                   new Vector3(0.5f,0.5f,-20f),
		                                                   LeanTweenType.easeOutQuart,
		                                                   GlobalVariables.transitionTime,
		                                                   0f);

		btnBack = UIManager.instance.CreateButton(gameObject,TransitionType.Movement,
		                                               MenuResources.btnRounded,
		                                               new Vector3(0.05f,1.2f,-26f),
		                                               new Vector3(0.05f,0.90f,-26f)+offset,
		                                               string.Empty,
		                                               LeanTweenType.easeOutQuart,
		                                               GlobalVariables.transitionTime,
		                                               0f);

		btnBack.ActivateIcon(IconType.Icon_Back);
		btnBack.AddEventListener("onBack");

		print ("Environments initialised");
	}
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && bActive)
		{
            if (MenuSystem.instance.currentMenu == EMenu.EnvironmentSelectionMenu)
            {
				Destroy();
				nextMenu = EMenu.MainMenu;
            }
		}
	}
	
	public override void Destroy()
	{
		if(bActive)
		{
            // currentMenu changes only when MenuSystem creates the next menu, so this check stays
            // true through this menu's own exit transition.
            if (MenuSystem.instance.currentMenu == EMenu.EnvironmentSelectionMenu)
            {
				EnvironmentsSelectionBox.EaseType = LeanTweenType.easeInQuart;
				EnvironmentsSelectionBox.Destroy();

				btnBack.EaseType = LeanTweenType.easeInQuart;
				btnBack.Destroy();
            }
		}
	}
	
	public override void Delete()
	{
		bActive = false;
		Destroy(EnvironmentsSelectionBox.gameObject);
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
		Messenger<EnvironmentType>.AddListener("EnvironmentSelected", OnEnvironmentSelected);
        
    }
	void OnDisable ()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.RemoveListener("ButtonInitialised", OnButtonInitialised);
		Messenger<EnvironmentType>.RemoveListener("EnvironmentSelected", OnEnvironmentSelected);
    }
	
	public void OnButtonDestroyed (bool changed)
	{		
		if(bActive && MenuSystem.instance.currentMenu == EMenu.EnvironmentSelectionMenu)
		{
			Delete();
			ChangeToNextMenu(nextMenu);
		}
	}

	/// <summary>
	/// This sets bActive on any ButtonInitialised message, whichever menu sent it. For that reason
	/// Update, Destroy and OnButtonDestroyed also check currentMenu.
	/// </summary>
	public void OnButtonInitialised (bool changed)
	{		
		bActive = true;
	}

	/// <summary>
	/// Unlike the back handlers, this checks neither bActive nor currentMenu, so it acts on every
	/// EnvironmentSelected message while this component is enabled. The type is stored here, before
	/// ButtonDestroyed leads on to the level selection menu.
	/// </summary>
	public void OnEnvironmentSelected(EnvironmentType type)
	{
		print (type + " : Environment selected");
		Destroy();
		nextMenu = EMenu.LevelSelectionMenu;
		GlobalVariables.environmentType = type;
		print (type);
			
	}
	#endregion

	
}
