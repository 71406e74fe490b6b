/*
 * One day's tile in the daily rewards strip. Initialise sets the day label and the coin amount
 * from a ten-entry table, then sets the icons and the claim button by comparing the tile's day
 * with PlayerProfile.CurDay. Claiming adds the coins, advances CurDay, restamps LifeStartTime and
 * broadcasts RewardsClaimed, which closes the box.
 */
using UnityEngine;
using System;

public class DailyRewardItem : MonoBehaviour 
{
	public int dayIndex;
    public tk2dTextMesh txtDay;
    public tk2dTextMesh txtCoin;
    public QuadBase Icon_Cross;
    public QuadBase Icon_Locked;
	
	public QuadButton btnClaim;
	
	private int curRewards;
	/// <summary>
	/// Indexed by dayIndex, so valid days are 0 to 9.
	/// </summary>
	private int[] rewards = new int[10]{200, 250, 300, 350, 400, 450, 600, 800, 1200, 2000};
	// Use this for initialization
	void Start () 
	{	
		btnClaim.SetListenerObject(gameObject);
		btnClaim.AddEventListener("OnClaim");
	}
	
	public void Initialise(int dayIndex)
	{
		this.dayIndex = dayIndex;
		
		txtDay.text  = "Day " + (dayIndex + 1);
		txtCoin.text = rewards[dayIndex].ToString();
		
		txtDay.Commit();
		txtCoin.Commit();
		
		CheckRewards();
	}
	
	private void CheckRewards()
	{
		DateTime startday = PR_Utility.ParseDateFromString(PlayerProfile.LifeStartTime);
		TimeSpan span     = DateTime.UtcNow - startday;
		// A future day keeps its lock, a past day keeps its cross, and only the current day's
		// button stays active.
		if(dayIndex > PlayerProfile.CurDay)
		{
			Icon_Cross.Hide();
			btnClaim.Deactivate();
		}
		else if(dayIndex < PlayerProfile.CurDay)
		{
			Icon_Locked.Hide();
			btnClaim.Deactivate();
		}
		else
		{
			Icon_Cross.Hide();
			Icon_Locked.Hide();
		}
	}
	
	void OnClaim()
	{
		PlayerProfile.Coins += rewards[dayIndex];
		PlayerInfoBox.instance.UpdateCoins();
		PlayerProfile.CurDay ++;
		// DailyRewardsBox.CheckRewards measures the wait for the next reward from this time.
		PlayerProfile.LifeStartTime = DateTime.UtcNow.ToString();
		Messenger<bool>.Invoke("RewardsClaimed", true);
	}
}
