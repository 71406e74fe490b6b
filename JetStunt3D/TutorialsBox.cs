/*
 * Pauses the game in Initialise by setting bGamePaused and a zero Time.timeScale; OnClose clears
 * the flag and restores timeScale to 1.
 */
using UnityEngine;

public class TutorialsBox : HUDBox {
	
	public static GameObject Create(){
		return (GameObject)Instantiate (MenuResources.TutorialsBox);
	}
	// Use this for initialization
	protected override void Initialise () {
		GlobalVariables.bGamePaused = true;
		Time.timeScale = 0;
	}
	
	protected override void OnClose () {
		base.OnClose ();
		GlobalVariables.bGamePaused = false;
		Time.timeScale = 1;
	}
	
}
