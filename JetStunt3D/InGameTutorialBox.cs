/*
 * A tutorial popup that shows one child panel chosen by TutorialType and pauses the game while it
 * is open. Closing it unpauses the game and resets Time.timeScale to 1.
 */
using UnityEngine;

public class InGameTutorialBox : HUDBox 
{	
	public GameObject[] Tutorials;
	
	public static GameObject Create(TutorialType type)
	{
	    GameObject obj = (GameObject)Instantiate(MenuResources.InGameTutorialBox);
		obj.GetComponent<InGameTutorialBox>().InitialiseTutorials(type);
	    return obj;
	}
	
	public void InitialiseTutorials(TutorialType type)
	{
		foreach(GameObject tut in Tutorials)
		{
			tut.SetActive(false);
		}
		// The enum value is used as the index, so Tutorials must be ordered to match TutorialType.
		Tutorials[(int)type].SetActive(true);
	}
	
	protected override void Initialise()
	{
		GlobalVariables.bGamePaused = true;
	}
	
	protected override void OnClose()
	{
		base.OnClose ();

		GlobalVariables.bGamePaused = false;
		Time.timeScale = 1;
	}
}
