/*
 * Base for menus: subclasses build, exit and delete their own objects, and ChangeToNextMenu
 * broadcasts MenuDestroyed so MenuSystem opens the next menu.
 */
using UnityEngine;

public abstract class  Menu : MonoBehaviour {

	protected bool bActive;
	protected EMenu nextMenu;
  	
	public abstract void Initialise();
	public abstract void Destroy();
	public abstract void Delete();

	// Use this for initialization
	void Start () {
	
	}

	protected void ChangeToNextMenu(EMenu type)
	{
		Messenger<EMenu>.Invoke("MenuDestroyed",type);
	}

}
