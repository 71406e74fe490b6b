/*
 * One row of the achievements screen: it shows a localised title and description, a tick when
 * PlayerProfile records the achievement as unlocked or a cross otherwise, and for locked ones a
 * progress text such as "37/50" read from the saved profile. AchievementsBox instantiates the row
 * and calls Initialise, which stores the type that CheckForProgress and onShare later switch on.
 * Start wires the share button by message name, and sharing saves a Kiip moment named after the
 * type only while GlobalVariables.bKiipEnabled is set.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour 
{	
	public tk2dTextMesh txtTitle;
	public tk2dTextMesh txtDescription;

	public tk2dTextMesh txtProgress;
	public tk2dTextMesh txtTitleProgress;

	public QuadButton btnShare;

	public GameObject Icon_Tick;
	public GameObject Icon_Cross;

	AchievementType type;
	string title;
	string description;

	//------------
	void Start()
	{
		// The button sends the "onShare" message to this game object, so the method below must
		// keep exactly that name.
		btnShare.SetListenerObject(gameObject);
		btnShare.AddEventListener("onShare");
		
		// With Kiip off the button is hidden outright, and onShare checks the same flag again
		// before calling Kiip.
		if (!GlobalVariables.bKiipEnabled)
		{
			btnShare.Hide();
		}
	}

	//--------------------
	public void Initialise(AchievementType type, string title, string description)
	{					
		this.type = type;
		// The incoming title and description are localisation keys, and only their looked-up text
		// is kept.
		this.title = Localisation.instance.GetText(title);
		this.description = Localisation.instance.GetText(description);

		txtTitle.text = this.title;
		txtDescription.text = this.description;

		// tk2d text meshes show new text only after Commit, so each text change here is followed
		// by one.
		txtTitle.Commit();
		txtDescription.Commit();

		// Locked rows hide the tick, disable sharing and fill in progress, while unlocked rows
		// hide the cross and both progress texts.
		if (!PlayerProfile.IsAchievementUnlocked(type))
		{
			Icon_Tick.GetComponent<QuadBase>().Hide();
			btnShare.Deactivate();
			CheckForProgress();
		}
		else
		{
			Icon_Cross.GetComponent<QuadBase>().Hide();	
			HideProgress();
		}
	}

	//--------------------
	public void onShare()
	{
		if (GlobalVariables.bKiipEnabled)
		{
			Kiip.saveMoment(type.ToString());
		}
	}
	
	//--------------------
	void HideProgress()
	{
		txtTitleProgress.renderer.enabled = false;
		txtProgress.renderer.enabled = false;
	}
	
	//---------------------
	public void CheckForProgress()
	{
		// Clamping turns the -1 that ClearSavedData stores for Forest, Ocean and Desert into 0, so
		// a fresh Forest row shows "0/12" rather than "-1/12".
		int fieldLevel = Mathf.Clamp (PlayerProfile.CurLevelField, 0, 100);
		int forestLevel = Mathf.Clamp (PlayerProfile.CurLevelForest, 0, 100);
		int oceanLevel = Mathf.Clamp (PlayerProfile.CurLevelOcean, 0, 100);
		int desertLevel = Mathf.Clamp (PlayerProfile.CurLevelDesert, 0, 100);

		// Sum of the four clamped current levels, shown against 43 for GoldenMedal, e.g. 12 + 12 +
		// 12 + 7 = 43.
		int totalLevels = fieldLevel + forestLevel + oceanLevel + desertLevel;

		// Counter types show the raw profile count over a fixed target with no clamping. A type
		// with no case keeps whatever progress text the row already had, though it is still
		// committed below.
		switch (type)
		{
			case AchievementType.Newbie:	
				HideProgress();
				break;

			case AchievementType.Rookie:
				txtProgress.text = PlayerProfile.RingsPassed.ToString () + "/50";
				break;

			case AchievementType.Talented:
				txtProgress.text = PlayerProfile.RingsPassed.ToString () + "/200";
				break;

			case AchievementType.Professional:
				txtProgress.text = PlayerProfile.RingsPassed.ToString () + "/500";
				break;

			case AchievementType.Field:
				txtProgress.text = fieldLevel.ToString () + "/12";
				break;

			case AchievementType.Forest: 	
				txtProgress.text = forestLevel.ToString () + "/12";
				break;

			case AchievementType.Ocean:
				txtProgress.text = oceanLevel.ToString () + "/12";
				break;

			case AchievementType.Desert:
				txtProgress.text = desertLevel.ToString () + "/7";
				break;

			case AchievementType.FieldExpert:
				// Expert types count levels holding exactly three stars in that environment, so 5
				// such Field levels shows "5/12".
				txtProgress.text = GetThreeStarLevels(EnvironmentType.Field).ToString () + "/12";
				break;

			case AchievementType.ForestExpert:
				txtProgress.text = GetThreeStarLevels(EnvironmentType.Forest).ToString () + "/12";
				break;
			 
			case AchievementType.OceanExpert: 	
				txtProgress.text = GetThreeStarLevels(EnvironmentType.Ocean).ToString () + "/12";
				break;

			case AchievementType.DesertExpert:
				txtProgress.text = GetThreeStarLevels(EnvironmentType.Desert).ToString () + "/7";
				break;

			case AchievementType.Jay: 	
				HideProgress();
				break;

			case AchievementType.Jeppy:
				HideProgress();
				break;

			case AchievementType.Jolly:
				HideProgress();
				break;

			case AchievementType.Motty: 	
				HideProgress();
				break;

			case AchievementType.Nosy:
				HideProgress();
				break;

			case AchievementType.CoinCollector:
				txtProgress.text = PlayerProfile.CoinsCollected.ToString () + "/500";
				break;

			case AchievementType.CoinSaver:
				txtProgress.text = PlayerProfile.CoinsCollected.ToString () + "/2000";
				break;

			case AchievementType.PotentialMillionaire:
				txtProgress.text = PlayerProfile.CoinsCollected.ToString () + "/10000";
				break;

			case AchievementType.Speedo: 	
				txtProgress.text = PlayerProfile.Plays.ToString () + "/10";
				break;

			case AchievementType.SpeedyPilot:
				txtProgress.text = PlayerProfile.Plays.ToString () + "/20";
				break;

			case AchievementType.StuntPilot:
				txtProgress.text = PlayerProfile.Plays.ToString () + "/50";
				break;

			case AchievementType.RiskTaker: 	
				txtProgress.text = PlayerProfile.Plays.ToString () + "/100";
				break;

			case AchievementType.GoldenMedal:
				txtProgress.text = totalLevels.ToString () + "/43";
				break;
		}

		txtProgress.Commit();
	}


	//----------------------- private functions ---------------------
	int GetThreeStarLevels (EnvironmentType type)
	{	
		// Picks the saved star array for the environment and counts the entries equal to 3, e.g.
		// [3, 2, 3, 0] gives 2. Only the four playable environments have a case.
		int count = 0;
		int[] stars = null;

		switch (type)
		{
			case EnvironmentType.Field: 	
				stars = PlayerProfile.GetLevelStarsArrayField ();
				break;

			case EnvironmentType.Forest: 	
				stars = PlayerProfile.GetLevelStarsArrayForest ();
				break;

			case EnvironmentType.Ocean:
				stars = PlayerProfile.GetLevelStarsArrayOcean ();
				break;

			case EnvironmentType.Desert: 	
				stars = PlayerProfile.GetLevelStarsArrayDesert ();
				break;
		}		

		foreach (int star in stars)
		{
			if (star == 3)
			{
				count++;
			}
		}
	
		return count;		
	}
}
