/*
 * A daily login rewards popup. CheckRewards decides whether to open it from PlayerProfile.CurDay
 * and the time since LifeStartTime, and Create spawns it and scales it in. Start lays out ten
 * DailyRewardItem tiles in a row under SpawnPoint, then, after the opening transition, slides the
 * row left to the current day. The box closes from its close button or when a tile broadcasts
 * RewardsClaimed, and it stops listening when disabled.
 */
using UnityEngine;
using System;

public class DailyRewardsBox : MonoBehaviour 
{
    public static DailyRewardsBox instance
	{
        get 
		{
            if(s_Instance == null)
			{
                s_Instance = FindObjectOfType(typeof(DailyRewardsBox)) as DailyRewardsBox;
                if (s_Instance == null)
                    Debug.Log ("Could not locate an DailyRewardsBox object. \n You have to have exactly one DailyRewardsBox in the scene.");
            }
            return s_Instance;
        }
    }	
    private static DailyRewardsBox s_Instance = null;	

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
    public static void Create()
	{
	    GameObject obj = (GameObject)Instantiate(MenuResources.DailyRewardsBox);
		obj.GetComponent<DailyRewardsBox>().Show();
	}	
	
	private int days;
	
	public static void CheckRewards()
	{
		// Once CurDay passes 10, no popup is shown.
		if(PlayerProfile.CurDay > 10)
		   return;
		
		// span is taken before LifeStartTime may be reset below. Its Days counts whole days only,
		// so 23 hours since the last claim gives 0. With CurDay 0 the required gap is Min(0,1) =
		// 0, so the popup opens at once; from CurDay 1 on, a full day is needed.
		DateTime startday = PR_Utility.ParseDateFromString(PlayerProfile.LifeStartTime); 
		TimeSpan span     = DateTime.UtcNow - startday;
		
		if(PlayerProfile.CurDay == 0)
		   PlayerProfile.LifeStartTime = DateTime.UtcNow.ToString();
		
		// LifeStartTime is reset by each claim, so after the first day the popup appears once a
		// whole day has passed since the last claim.
		if(span.Days >= Mathf.Min(PlayerProfile.CurDay, 1))
		   Create();
	}

	void Start () 
	{
		btnClose.SetListenerObject(gameObject);
		btnClose.AddEventListener("onRewardsClose");
		btnClose.transform.Translate(Utility.GetOffsetPos());
		Vector3 startPos = SpawnPoint.position;
		Vector3 offsetX  = Utility.ScreenToWorldPoint(new Vector3(0.25f, 0,0));
		// Each tile sits one offsetX to the right of the previous one, so day i is i steps from
		// SpawnPoint.
		for(int i = 0; i < 10; ++i)
		{
			GameObject item = (GameObject)Instantiate(MenuResources.DailyRewardItem, startPos, Quaternion.identity);
			item.GetComponent<DailyRewardItem>().Initialise(i);
			item.transform.parent = SpawnPoint;

			startPos += offsetX;
		}
		
		// Starts nearly invisible; Show scales it up to full size.
		transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		
		// Waits for the opening transition to finish before sliding the row.
		Invoke("OffsetPosition", GlobalVariables.transitionTime + 0.1f);
	}
	
	private void OffsetPosition()
	{
		float x = -0;
		int days = PlayerProfile.CurDay;
		// Shifts left 300 units per claimed day. For example, CurDay 3 gives x = -900, which is
		// converted with Utility.WorldToScreenPoint for the tween.
		x -= days * 300f;
		print ("Cur Day : " + x);
		print ("Offset position : " + x);
		TweenUtility.MoveObjectTo(SpawnPoint.gameObject, Utility.WorldToScreenPoint(new Vector3(x, transform.position.y, transform.position.z)),
		                          LeanTweenType.easeOutQuart, 1, 0, true);
	}
	
	public Transform SpawnPoint;
	public QuadButton btnClose;
	
	private bool bShowed;
	public void Show()
	{
		// Stops a second scale-in tween from starting if Show is called again.
		if(bShowed)
		   return;
		TweenUtility.ScaleObjectTo(gameObject, new Vector3(1,1,1), LeanTweenType.easeOutElastic, GlobalVariables.transitionTime, 0);
		bShowed = true;
	}
	
	private void Hide()
	{
		TweenUtility.ScaleObjectTo(gameObject, new Vector3(0.001f, 0.001f, 0.001f), LeanTweenType.easeInQuart, GlobalVariables.transitionTime, 0);
		// Destroys the box shortly after the shrink tween ends.
		Destroy(gameObject, GlobalVariables.transitionTime + 0.2f);
	}
	
	void onRewardsClose()
	{
		Hide();
	}
	
	void OnEnable()
	{
		Messenger<bool>.AddListener("RewardsClaimed", OnRewardsClaimed);
	}
	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("RewardsClaimed", OnRewardsClaimed);
	}
	
	void OnRewardsClaimed(bool val)
	{
		Hide();
	}
}
