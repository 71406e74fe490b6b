/*
 * Base for in-game menus; ChangeToNextMenu broadcasts "MenuDestroyed" so InGameMenuSystem creates
 * the given next menu.
 */
using UnityEngine;

public abstract class InGameMenu : MonoBehaviour
{
	protected bool bActive = false;
	protected EMenu nextMenu;
	
	public abstract void Initialise();
	public abstract void Destroy();
	public abstract void Delete();
	
	public void ChangeToNextMenu(EMenu type)
	{
		Messenger<EMenu>.Invoke("MenuDestroyed", type);
	}
}
