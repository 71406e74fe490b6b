/*
 * Clears saved player data when no life start time is stored, then loads the Menu scene after two
 * seconds.
 */
using UnityEngine;

public class SplashMenu : MonoBehaviour 
{
	public SplashMenu()
    {
    }
	
	// Use this for initialization
	void Start () 
    {
		if(PlayerProfile.LifeStartTime == string.Empty)
		{
			PlayerProfile.ClearSavedData();
		}
		Invoke("LoadMenu", 2.0f);
	}
	
	void LoadMenu()
	{
		Application.LoadLevel("Menu");
	}
}
