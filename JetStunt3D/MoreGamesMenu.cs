/*
 * Shows the More Games box and a back button that slide in when the menu initialises and ease out
 * when it is left, returning to the main menu. Input is ignored until a ButtonInitialised message
 * sets bActive. Back or Escape starts the exit tweens and records MainMenu as the next menu, and
 * the ButtonDestroyed message then deletes the objects and switches menus.
 */
using UnityEngine;

public class MoreGamesMenu : Menu 
{
	QuadButton btnBack;
	QuadBase MoreGamesBox;
    
    public MoreGamesMenu(){}
    
    public override void Initialise()
	{
		bActive = false;
		
		Vector3 posOffset = Utility.GetOffsetPos();
		
		MoreGamesBox = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.MoreGamesBox, new Vector3(1.5f,0.5f,-1),new Vector3(0.5f,0.5f,-1),LeanTweenType.easeOutQuart,GlobalVariables.transitionTime,0);
		btnBack = UIManager.instance.CreateButton(gameObject, TransitionType.Movement, MenuResources.btnRounded, new Vector3(0.05f,-0.2f, -11), new Vector3(0.05f,0.07f, -11)+posOffset,string.Empty, LeanTweenType.easeOutQuart, GlobalVariables.transitionTime, 0);
		
		btnBack.ActivateIcon (IconType.Icon_Back);
		
		btnBack.AddEventListener("onBack");
	}

	void Update()
	{
        // The currentMenu check keeps Escape from acting while another menu is in charge.
        if (Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.MoreGamesMenu )
        {
            Destroy();
            nextMenu = EMenu.MainMenu;
        }
	}
    
    public override void Destroy ()
	{
        // Nothing happens before ButtonInitialised has set bActive or while another menu is
        // current.
        if (bActive && MenuSystem.instance.currentMenu == EMenu.MoreGamesMenu )
        {
            MoreGamesBox.EaseType = LeanTweenType.easeInQuart;
            MoreGamesBox.Destroy();

            btnBack.EaseType = LeanTweenType.easeInQuart;
            btnBack.Destroy();
        }
	}
	
	public override void Delete ()
	{
		bActive = false;

		Object.Destroy(MoreGamesBox.gameObject);
		Object.Destroy(btnBack.gameObject);
	}
	
	public void onBack()
	{                                                               
		Destroy();
		nextMenu = EMenu.MainMenu;
	}
	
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

	public void OnButtonDestroyed(bool changed)
    {
        // Delete clears bActive first, so any later ButtonDestroyed message for this menu does
        // nothing.
        if (bActive && MenuSystem.instance.currentMenu == EMenu.MoreGamesMenu)
        {
            Delete();
            ChangeToNextMenu(nextMenu);
        }
	}
	
	public void OnButtonInitialised(bool changed)
	{
		bActive = true;
	}

}
