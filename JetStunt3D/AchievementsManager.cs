/*
 * Checks the player's saved progress against fixed thresholds and unlocks achievements as they are
 * met. CheckAllAchievements runs each group check in turn, and every check reads counters from
 * PlayerProfile and sends each passed threshold to UnlockAchievement. UnlockAchievement skips
 * achievements that are already recorded, so repeated calls unlock each one at most once. A new
 * unlock is saved to PlayerProfile, reported to Kiip when GlobalVariables.bKiipEnabled is set, and
 * shown through AchievementUtility. The manager itself is found lazily in the scene.
 */
using UnityEngine;
using System.Collections;

public class AchievementsManager : MonoBehaviour 
{
	private static AchievementsManager s_Instance = null;
	/// <summary>
	/// The first access searches the scene and caches what it finds. If nothing is found it logs,
	/// returns null, and searches again on the next access.
	/// </summary>
	public static AchievementsManager instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(AchievementsManager)) as AchievementsManager;
                if (s_Instance == null)
                    Debug.Log ("Could not locate an AchievementsManager object. \n You have to have exactly one AchievementsManager in the scene.");
            }
            return s_Instance;
        }
    }
	
	/// <summary>
	/// Created empty in Start, so it is null before Start has run.
	/// </summary>
	public ArrayList AchievementUpdateList{ get; set; }
	
	// Use this for initialization
	void Start () 
	{
		AchievementUpdateList = new ArrayList ();
	}
	
	public void CheckAllAchievements()
	{
		CheckGamePlayedAchievements();
		CheckStoreAchievement ();
		CheckCoinsCollected ();
		CheckRingsPassed ();
		CheckEnvironmentAndPrecision ();
		CheckGoldMetal ();
	}
	
	private void CheckGamePlayedAchievements()
	{
		// The checks are separate ifs, not else-if, so a profile with 120 plays passes all four in
		// one call. UnlockAchievement drops any that are already held.
		if (PlayerProfile.Plays >= 10)
           UnlockAchievement(AchievementType.Speedo);
        if (PlayerProfile.Plays >= 20) 
           UnlockAchievement(AchievementType.SpeedyPilot);
        if (PlayerProfile.Plays >= 50) 
           UnlockAchievement(AchievementType.StuntPilot);
        if (PlayerProfile.Plays >= 100) 
           UnlockAchievement(AchievementType.RiskTaker);     
	}
	
	private void CheckStoreAchievement()
	{
		if(PlayerProfile.IsJetUnlocked(JetType.Jet_Jay))
		   UnlockAchievement(AchievementType.Jay);
		if(PlayerProfile.IsJetUnlocked(JetType.Jet_Jeppy))
		   UnlockAchievement(AchievementType.Jeppy);
		if(PlayerProfile.IsJetUnlocked(JetType.Jet_Jolly))
		   UnlockAchievement(AchievementType.Jolly);
		if(PlayerProfile.IsJetUnlocked(JetType.Jet_Motty))
		   UnlockAchievement(AchievementType.Motty);
		if(PlayerProfile.IsJetUnlocked(JetType.Jet_Nosy))
		   UnlockAchievement(AchievementType.Nosy);
	}
	
	private void CheckCoinsCollected()
	{
		// Coin Collector
		if (PlayerProfile.CoinsCollected >= 500) 
           UnlockAchievement(AchievementType.CoinCollector);
		if (PlayerProfile.CoinsCollected >= 2000) 
           UnlockAchievement(AchievementType.CoinSaver);
		if (PlayerProfile.CoinsCollected >= 10000) 
           UnlockAchievement(AchievementType.PotentialMillionaire);	
	}
	
	private void CheckRingsPassed()
	{
		// Rookie
		if (PlayerProfile.RingsPassed >= 50) 
           UnlockAchievement(AchievementType.Rookie);
		if (PlayerProfile.RingsPassed >= 200) 
           UnlockAchievement(AchievementType.Talented);
		if (PlayerProfile.RingsPassed >= 500) 
           UnlockAchievement(AchievementType.Professional);
	}
	
	/// <summary>
	/// Only the area in GlobalVariables.environmentType is checked, so another area's progress is
	/// picked up only while that area is current. Desert uses lower thresholds (21 stars, level 6)
	/// than the other three areas (36 stars, level 11).
	/// </summary>
	public void CheckEnvironmentAndPrecision()
	{
		switch(GlobalVariables.environmentType)
		{
			case EnvironmentType.Field:
				if(PlayerProfile.TotalStarsField() >= 36)
				   UnlockAchievement(AchievementType.FieldExpert);
				if(PlayerProfile.CurLevelField >= 11)
				   UnlockAchievement(AchievementType.Field);
				 break;
			case EnvironmentType.Forest:
				if(PlayerProfile.TotalStarsForest() >= 36)
				   UnlockAchievement(AchievementType.ForestExpert);
				if(PlayerProfile.CurLevelForest >= 11)
				   UnlockAchievement(AchievementType.Forest);
				 break;
			case EnvironmentType.Ocean:
				if(PlayerProfile.TotalStarsOcean() >= 36)
				   UnlockAchievement(AchievementType.OceanExpert);
				if(PlayerProfile.CurLevelOcean >= 11)
				   UnlockAchievement(AchievementType.Ocean);
				 break;
			case EnvironmentType.Desert:
				if(PlayerProfile.TotalStarsDesert() >= 21)
				   UnlockAchievement(AchievementType.DesertExpert);
				if(PlayerProfile.CurLevelDesert >= 6)
				   UnlockAchievement(AchievementType.Desert);
				 break;
			}	
	}
	
	private void CheckGoldMetal()
	{
		// Needs the per-area level thresholds in all four areas at once, whichever area is
		// current.
		if(PlayerProfile.CurLevelField >= 11 && PlayerProfile.CurLevelForest >= 11 && PlayerProfile.CurLevelOcean >= 11 && PlayerProfile.CurLevelDesert >= 6)
		   UnlockAchievement(AchievementType.GoldenMedal);
	}
	
	public void UnlockAchievement(AchievementType type)
	{
		// This check makes a second call for the same type do nothing, so there is no repeat
		// report to Kiip and no second popup.
		if(!PlayerProfile.IsAchievementUnlocked(type))
		{
			if(GlobalVariables.bKiipEnabled)
		      Kiip.saveMoment(type.ToString ());
		    // Unlock the achievement now
		    PlayerProfile.UnlockAchievement(type);
		    // Show the achievement
		    AchievementUtility.instance.ShowAchievement(type);
		}
	}
}
