/*
 * Hosts level selection for the chosen environment and hands a picked level to the loading box.
 * Back and Escape return to environment selection through the same exit and ButtonDestroyed route
 * as the other menus. Initialise records this menu in GlobalVariables.LastMenu, and
 * MenuSystem.Start opens that menu first, so returning to the menu scene lands here again. A
 * StageSelected message stores the level id in curLevel and opens LoadingBox.
 */
using UnityEngine;

public class LevelSelectionMenu : Menu {

	private QuadButton btnBack;
	private QuadBase LevelSelectionBox;
	private Rect mainWindow;
	private bool bJoiningGame = false;
	private string roomToJoin;

	public LevelSelectionMenu ()
	{
	}
	
	public override void Initialise()
	{
		bActive = false;

		GlobalVariables.LastMenu = EMenu.LevelSelectionMenu;

		Vector3 offset = Utility.GetOffsetPos();

		// The start and end positions are equal and the tween is linear, so the box appears in
		// place instead of sliding in.
		LevelSelectionBox = UIManager.instance.CreateBaseObject(TransitionType.Movement,
		                                                   MenuResources.LevelSelectionBox,
		                                                   new Vector3(0f,1f,-20f),
		                                                   new Vector3(0f,1f,-20f),
		                                                   LeanTweenType.linear,
		                                                   GlobalVariables.transitionTime,
		                                                   0f);

		// The back button uses the same placement as in environment selection: it drops from y 1.2
		// to y 0.90, plus the screen offset.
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
	}
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && bActive)
		{
            if (MenuSystem.instance.currentMenu == EMenu.LevelSelectionMenu)
            {
				Destroy();
				// Back leads one step up, to environment selection, not to the main menu.
				nextMenu = EMenu.EnvironmentSelectionMenu;
            }
		}
	}
	
	public override void Destroy()
	{
		if(bActive)
		{
            if (MenuSystem.instance.currentMenu == EMenu.LevelSelectionMenu)
            {
				LevelSelectionBox.EaseType = LeanTweenType.easeInQuart;
				LevelSelectionBox.Destroy();
				
				btnBack.EaseType = LeanTweenType.easeInQuart;
				btnBack.Destroy();
            }
		}
	}
	
	public override void Delete()
	{
		bActive = false;
		Destroy(LevelSelectionBox.gameObject);
		Destroy(btnBack.gameObject);
	}
	
	#region ICON CLICKED
	public void onBack()
	{
		Destroy();
		nextMenu = EMenu.EnvironmentSelectionMenu;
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
        Messenger<int>.AddListener("StageSelected", OnStageSelected);
    }
	void OnDisable ()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", OnButtonDestroyed);
		Messenger<bool>.RemoveListener("ButtonInitialised", OnButtonInitialised);
        Messenger<int>.RemoveListener("StageSelected", OnStageSelected);
    }
	
	public void OnButtonDestroyed (bool changed)
	{		
		// Delete clears bActive, so later ButtonDestroyed messages are ignored until the next
		// ButtonInitialised.
		if(bActive && MenuSystem.instance.currentMenu == EMenu.LevelSelectionMenu)
		{
			Delete();
			ChangeToNextMenu(nextMenu);
		}
	}

	public void OnButtonInitialised (bool changed)
	{		
		bActive = true;
	}

	/// <summary>
	/// This is not gated by bActive or currentMenu. Each StageSelected message overwrites curLevel
	/// and opens a loading box.
	/// </summary>
	void OnStageSelected (int id)
	{
		print ("Level ID : " + id);
		GlobalVariables.curLevel = id;
		LoadingBox.Create();
	}
	#endregion

	
}
