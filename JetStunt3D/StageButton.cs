/*
 * Level-select button for one stage of the current environment. Initialise reads the stars earned
 * and the highest unlocked level from PlayerProfile for GlobalVariables.environmentType. It labels
 * the button with the level number counted from 1, locks and deactivates it above the unlocked
 * level, and lights one full star per star earned, up to three. A click on an unlocked button
 * broadcasts StageSelected with the level counted from 0.
 */
using UnityEngine;

public class StageButton : MonoBehaviour {
	
	public GameObject[] StarsFull;
	public GameObject[] StarsEmpty;
	public GameObject Icon_Locked;
	public GameObject LevelInfo;
	public GameObject ComingSoon;
	public QuadButton button;
	
	private int curLevel;
	bool bLocked = true;
	
	void Awake()
	{
		// Wired in Awake, so the listener is in place before any later call to Initialise or any
		// click.
		button.SetListenerObject(gameObject);
		button.AddEventListener("onClicked");
	}
	
	public void Initialise(int curLevel)
	{
		int stars = 0;
		int unlockedLevel = 0;
		// An environment that matches no case leaves stars and unlockedLevel at 0, so only level 0
		// is open.
		switch(GlobalVariables.environmentType)
		{
			case EnvironmentType.Field:
				stars = PlayerProfile.GetLevelStarsField(curLevel);
				unlockedLevel = PlayerProfile.CurLevelField;
				break;
			case EnvironmentType.Forest:
				stars = PlayerProfile.GetLevelStarsForest(curLevel);
				unlockedLevel = PlayerProfile.CurLevelForest;
				break;
			case EnvironmentType.Ocean:
				stars = PlayerProfile.GetLevelStarsOcean(curLevel);
				unlockedLevel = PlayerProfile.CurLevelOcean;
				break;
			case EnvironmentType.Desert:
				stars = PlayerProfile.GetLevelStarsDesert(curLevel);
				unlockedLevel = PlayerProfile.CurLevelDesert;
				break;
		}
		
		this.curLevel = curLevel;
		button.Text = (this.curLevel+1).ToString();
		
		// With unlockedLevel 2, levels 0 to 2 are open and level 3 is locked.
		if(curLevel <= unlockedLevel)
		{
			bLocked = false;
			Icon_Locked.SetActive(false);
			LevelInfo.SetActive(true);

		}
		else
		{
			bLocked = true;
			Icon_Locked.SetActive(true);
			LevelInfo.SetActive(false);
			button.Deactivate();
		}
		
		// For example, stars = 2 shows StarsFull[0] and [1] and hides [2]; StarsEmpty is not
		// touched here.
		for(int s=0; s<3; s++)
		{
			if(stars > s)
			{
				StarsFull[s].renderer.enabled = true;
			}
			else
			{
				StarsFull[s].renderer.enabled = false;
			}
		}
		// In the desert, levels from index 7 (labelled 8) onward have their button object
		// destroyed.
		if(GlobalVariables.environmentType == EnvironmentType.Desert && curLevel >= 7)
		{
			Destroy(button.gameObject);
		}
	}
	
	void onClicked()
	{
		if(!bLocked)
		{
			Messenger<int>.Invoke("StageSelected", curLevel);
		}
	}
}
