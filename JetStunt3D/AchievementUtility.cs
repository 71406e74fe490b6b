/*
 * Drives the unlock banner. A lazily found scene singleton's ShowAchievement fills in the
 * localised achievement name, tweens the banner into view and schedules HideAchievement three
 * seconds later. That call tweens it back out and then snaps it to its resting position.
 */
using UnityEngine;

public class AchievementUtility : MonoBehaviour 
{
	public tk2dTextMesh Txt_AchievementName;
	public tk2dTextMesh Txt_AchievementUnlocked;

	//------------------------------------[SINGLETON]-----------------------------------------------
	static AchievementUtility s_Instance = null;
	public static AchievementUtility instance
	{
		get
		{
			if (s_Instance == null)
			{
				// Looked up once on first access; if the scene has none, a message is logged and
				// null is returned, so callers fail when they use it.
				s_Instance = FindObjectOfType(typeof (AchievementUtility)) as AchievementUtility;
				if (s_Instance == null)
				{
					Debug.Log("Could not locate an AchievementUtility object. \n You have to have exactly one AchievementUtility in the scene.");
				}
			}
			 
			return s_Instance;
		}
	}
	
	//--------------------------------------
	void OnApplicationQuit() {
		// Clearing on quit stops the static getter from handing out a stale instance.
		s_Instance = null;
	}

	//--------------------
	void Start () 
	{	
	}
	
	//--------------------
	void TestAchievement()
	{
	}

	//--------------------
	public void ShowAchievement(AchievementType type)
	{	
		Txt_AchievementName.text = Localisation.instance.GetText("ID_" + type.ToString () + "_Name");
		Txt_AchievementName.Commit();

		Txt_AchievementUnlocked.text = "Achievement Unlocked";
		Txt_AchievementUnlocked.Commit();

		TweenUtility.MoveObjectTo(gameObject, new Vector3(0.5f, 0.10f, -90), LeanTweenType.easeOutQuart, GlobalVariables.transitionTime);

		// The banner stays up for 3 seconds, then HideAchievement runs; a hide still pending from
		// an earlier unlock is dropped so it cannot take this banner down early.
		CancelInvoke ("HideAchievement");
		// A pending reposition from an earlier hide is also dropped, otherwise it would snap the
		// banner away while it slides in.
		CancelInvoke ("RepositionAchievement");
		Invoke ("HideAchievement", 3);
    }

	//-------------------
	public void HideAchievement()
	{
		TweenUtility.MoveObjectTo(gameObject, 
								  new Vector3(0.5f, -0.12f, -90),
								  LeanTweenType.easeOutQuart, 
								  GlobalVariables.transitionTime);
		
		// Runs after the hide tween's duration plus 0.1 s, so the snap does not fight the tween.
		Invoke ("RepositionAchievement", GlobalVariables.transitionTime + 0.1f);
	}

	//--------------------
	void RepositionAchievement()
	{
		transform.position = Utility.ScreenToWorldPoint(new Vector3(0.5f, -0.10f, -90));
	}
}
