/*
 * Shows the end-of-level summary. On Start it pauses background music, counts the play, and fills
 * in rings and coins. It awards the level's RewardCoins on a win or a flat 10 on a loss, and
 * decides whether Continue is offered. It then saves stars and progress to PlayerProfile and runs
 * tweens plus a coroutine that reveals earned stars one at a time. Initialise wires the four
 * buttons to handlers on a listener object. LevelBehaviors and GlobalVariables supply the result,
 * star count and level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SummaryBox : MonoBehaviour { 
		
	public QuadBase[] objStars;
	public GameObject[] objStarsEmpty;
	
	public QuadButton btnShare;
	public QuadButton btnRetry;
	public QuadButton btnContinue;
	public QuadButton btnExit;

	public tk2dTextMesh Txt_Title;
	public tk2dTextMesh Txt_Status;
	public tk2dTextMesh Txt_TitleCoins;
	public tk2dTextMesh Txt_TitleRings;	
	public tk2dTextMesh Txt_TitleRewards;	
	public tk2dTextMesh Txt_Coins;
	public tk2dTextMesh Txt_Rings;
	public tk2dTextMesh Txt_Rewards;
	/// <summary>
	/// Set from LevelBehaviors.levelStars in InitialiseStars; used both to reveal stars and to save
	/// the level's best.
	/// </summary>
	int numStars;
	/// <summary>
	/// The level just played, kept separately from GlobalVariables.curLevel.
	/// </summary>
	int curLevel;
		
	void Start(){
		SoundManager.instance.PauseBackgroundMusic();
		PlayerProfile.Plays++;
			
		Txt_Title.transform.localScale = Vector3.zero;
		Txt_Status.transform.localScale = Vector3.zero;
		Txt_TitleCoins.transform.localScale = Vector3.zero;
		Txt_TitleRings.transform.localScale = Vector3.zero;
		Txt_TitleRewards.transform.localScale = Vector3.zero;
		Txt_Coins.transform.localScale = Vector3.zero;
		Txt_Rings.transform.localScale = Vector3.zero;
		Txt_Rewards.transform.localScale = Vector3.zero;
		btnRetry.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		btnContinue.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		btnExit.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		
		Txt_Rings.text = LevelBehaviors.RingsPassed + "/" + LevelBehaviors.TotalRings;
		Txt_Coins.text = LevelBehaviors.CoinsCollected.ToString ();
		
		Txt_Rings.Commit ();
		Txt_Coins.Commit ();
		
		// Must be read before the win branch below increments GlobalVariables.curLevel, so stars
		// are saved under the level that was played.
		curLevel = GlobalVariables.curLevel;
		InitialiseStars (); 
	
		if (LevelBehaviors.bLevelWon ){
			SoundManager.instance.PlayAudioClip(MenuResources.SFX_LevelCompleted, Vector3.zero, 1);
			
			Txt_Status.text = "Mission Accomplished!";
			
			// RewardCoins is a double and the cast truncates, so a reward of 25.9 adds 25 coins
			// while the text shows 25.9.
			PlayerProfile.Coins += (int)GlobalVariables.gameLevel.RewardCoins;
			Txt_Rewards.text = GlobalVariables.gameLevel.RewardCoins.ToString();
			Txt_Rewards.Commit();
		}
		else {			
			PlayerProfile.Coins += 10;
			Txt_Rewards.text = "10";
			Txt_Rewards.Commit();
			AchievementsManager.instance.UnlockAchievement(AchievementType.Newbie);
			btnShare.Deactivate();
			
			SoundManager.instance.PlayAudioClip(MenuResources.SFX_LevelFailed, Vector3.zero, 1);
			
			Txt_Status.text = "Mission Failed!";
		}
		
		Txt_Status.Commit();
		        
		// Zero scale overrides the scale of 5 set in InitialiseStars, so filled stars grow from
		// nothing when StartAnimations shows them. objStarsEmpty needs at least as many entries as
		// objStars.
		for(int i = 0; i < objStars.Length; i++){
			objStars[i].transform.localScale = Vector3.zero;
			objStarsEmpty[i].transform.localScale = Vector3.zero;
			TweenUtility.ScaleObjectTo(objStarsEmpty[i], new Vector3(1,1,1),  LeanTweenType.easeInQuart, GlobalVariables.transitionTime, 0.6f);
			
		}
		
		TweenUtility.ScaleObjectTo(Txt_Title.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutElastic,GlobalVariables.transitionTime, 0.5f);
		TweenUtility.ScaleObjectTo(Txt_Status.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutQuart,GlobalVariables.transitionTime, 0.6f);
		TweenUtility.ScaleObjectTo(Txt_TitleCoins.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutQuart,GlobalVariables.transitionTime, 0.6f);
		TweenUtility.ScaleObjectTo(Txt_TitleRewards.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutQuart,GlobalVariables.transitionTime, 0.6f);
		TweenUtility.ScaleObjectTo(Txt_TitleRings.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutQuart,GlobalVariables.transitionTime, 0.8f);
		TweenUtility.ScaleObjectTo(Txt_Coins.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutQuart,GlobalVariables.transitionTime, 0.8f);
		TweenUtility.ScaleObjectTo(Txt_Rewards.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutQuart,GlobalVariables.transitionTime, 0.8f);
		TweenUtility.ScaleObjectTo(Txt_Rings.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutQuart,GlobalVariables.transitionTime, 0.8f);
		TweenUtility.ScaleObjectTo(btnRetry.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutElastic,GlobalVariables.transitionTime, 2);
		TweenUtility.ScaleObjectTo(btnContinue.gameObject, new Vector3(1.5f,1.5f,1.5f),  LeanTweenType.easeOutElastic,GlobalVariables.transitionTime, 2);
		TweenUtility.ScaleObjectTo(btnExit.gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutElastic,GlobalVariables.transitionTime, 2);
						
			if (LevelBehaviors.bLevelWon){
				print ("Level Won");
				// Advances to the next level on a win. UpdatePlayerPrefs compares this advanced
				// value with the saved unlock, so winning level 3 raises the unlock to at least 4.
				GlobalVariables.curLevel++;
				btnContinue.Activate();			
			}
			else {
				btnContinue.Deactivate();
			}
		
		// Continue is disabled past the last level: 12 for most environments, 7 for Desert.
		if (GlobalVariables.curLevel >= 12){
			btnContinue.Deactivate();
		}
		if (GlobalVariables.environmentType == EnvironmentType.Desert && GlobalVariables.curLevel >= 7){
			btnContinue.Deactivate();
		}
		
		// Runs after the increment above and after curLevel was captured; both orders are needed
		// for the saved values to be right.
		UpdatePlayerPrefs ();
		AchievementsManager.instance.CheckAllAchievements();			
		StartCoroutine (StartAnimations());
		AchievementsManager.instance.CheckEnvironmentAndPrecision();
		print ("Summary Box initialised");
	}

	/// <summary>
	/// The listener's handler methods are named only by these strings, so the compiler does not
	/// check them.
	/// </summary>
	public void Initialise(GameObject listener){
		btnRetry.AddEventListener(listener, "onSummaryRestart");
		btnContinue.AddEventListener(listener, "onSummaryContinue");
		btnExit.AddEventListener(listener, "onSummaryExit");	
		btnShare.AddEventListener(listener, "onFacebookShare");	
	}

	void InitialiseStars() {
		print ("Initialising level stars");
		numStars = LevelBehaviors.levelStars;
		foreach(QuadBase obj in objStars){
			obj.Hide ();
			obj.transform.localScale = new Vector3(5,5,5);
		}
	}

	IEnumerator StartAnimations(){
		yield return new WaitForSeconds(0.2f);
		print ("Starting summary box animations : "+numStars);
		// numStars must not exceed objStars.Length, or indexing throws. Each star waits
		// transitionTime before the next, so three stars take 0.2 + 3 × 0.5 = 1.7 s with the
		// default 0.5.
		for(int i=0; i<numStars;i++){
			objStars[i].Show ();
			TweenUtility.ScaleObjectTo(objStars[i].gameObject, new Vector3(1,1,1),  LeanTweenType.easeOutElastic,GlobalVariables.transitionTime, 0);
			SoundManager.instance.PlayAudioClip(MenuResources.SFX_StarsExplosion, transform.position, 1);
			yield return new WaitForSeconds(GlobalVariables.transitionTime);
		}
		
		yield return new WaitForSeconds(0.5f);
		
	}
	
	/// <summary>
	/// Saved stars only rise: a stored 3 is kept when a replay earns 2. The unlocked level also
	/// only rises, and only on a win.
	/// </summary>
	void UpdatePlayerPrefs () {
		switch(GlobalVariables.environmentType) {
			case EnvironmentType.Field:
				if (PlayerProfile.GetLevelStarsField (curLevel) < numStars){
					PlayerProfile.SetLevelStarsField(curLevel, numStars);
				}

				if (LevelBehaviors.bLevelWon && PlayerProfile.CurLevelField < GlobalVariables.curLevel){
					PlayerProfile.CurLevelField = GlobalVariables.curLevel;
				}
					
				break;
			case EnvironmentType.Forest:
				if (PlayerProfile.GetLevelStarsForest (curLevel) < numStars){
					PlayerProfile.SetLevelStarsForest(curLevel, numStars);
				}

				if (LevelBehaviors.bLevelWon && PlayerProfile.CurLevelForest < GlobalVariables.curLevel){
					PlayerProfile.CurLevelForest = GlobalVariables.curLevel;
				}
				break;	
			case EnvironmentType.Ocean:
				if (PlayerProfile.GetLevelStarsOcean (curLevel) < numStars){
					PlayerProfile.SetLevelStarsOcean(curLevel, numStars);
				}

				if (LevelBehaviors.bLevelWon && PlayerProfile.CurLevelOcean < GlobalVariables.curLevel){
					PlayerProfile.CurLevelOcean = GlobalVariables.curLevel;
				}
				break;	
			case EnvironmentType.Desert:
				if (PlayerProfile.GetLevelStarsDesert (curLevel) < numStars){
					PlayerProfile.SetLevelStarsDesert(curLevel, numStars);
				}

				if (LevelBehaviors.bLevelWon && PlayerProfile.CurLevelDesert < GlobalVariables.curLevel){
					PlayerProfile.CurLevelDesert = GlobalVariables.curLevel;
				}
				break;	
		}
		
	}
}
