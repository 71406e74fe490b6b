/*
 * Shows a back button for the shop screen and fades the screen to normal on initialise. On back it
 * eases the button out and returns to the level selection menu if that was the last menu,
 * otherwise to the main menu. It becomes active on ButtonInitialised, then deletes itself and
 * changes menu on ButtonDestroyed.
 */
using UnityEngine;

public class ShopMenu : Menu 
{
	QuadButton btnBack;
    QuadBase Shop;
    
    public ShopMenu(){}

	public override void Initialise()
	{
		bActive = false;
		
		btnBack = UIManager.instance.CreateButton(gameObject, TransitionType.Movement, MenuResources.btnRounded, new Vector3(-0.2f,0.89f,-2), new Vector3(0.17f,0.89f,-2), string.Empty, LeanTweenType.easeOutQuart, GlobalVariables.transitionTime, 0);
		btnBack.ActivateIcon (IconType.Icon_Back);
		
		btnBack.AddEventListener("onBack");

        FadeManager.instance.FadeTo(EFadeType.FadeToNormal,1f);
	}

    public override void Destroy()
    {
        if (bActive)
        {
            // Shop is null-checked before each use, so the exit works when only the back button
            // exists.
            if (Shop != null)
            {
                Shop.EaseType = LeanTweenType.easeInQuart;
            }
            btnBack.EaseType = LeanTweenType.easeInQuart;

            if (Shop != null)
            {
                Shop.Destroy();
            }
            btnBack.Destroy();
        }
    }

    public override void Delete()
    {
        bActive = false;

        Object.Destroy(Shop);
        Object.Destroy(btnBack);
    }

    public void onBack()
    {
        Destroy();
        if (GlobalVariables.LastMenu == EMenu.LevelSelectionMenu)
        {
            nextMenu = EMenu.LevelSelectionMenu;
        }
        else
        {
            nextMenu = EMenu.MainMenu;
        }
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
        // Delete sets bActive false, so only the first ButtonDestroyed message while this menu is
        // current changes menus.
        if (MenuSystem.instance.currentMenu == EMenu.ShopMenu && bActive)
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
