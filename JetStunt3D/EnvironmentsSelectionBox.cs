/*
 * The area selection screen. On start it wires the four area buttons and unlocks any area whose
 * star requirement the overall total now meets. It then labels each button either with its stars
 * out of 36 or with progress toward unlocking, and disables the locked ones. Pressing an enabled
 * button broadcasts EnvironmentSelected with that area.
 */
using UnityEngine;

public class EnvironmentsSelectionBox : MonoBehaviour 
{
    public QuadButton btnField;
    public QuadButton btnForest;
    public QuadButton btnOcean;
    public QuadButton btnDesert;
	
	public tk2dTextMesh txtStarsField;
	public tk2dTextMesh txtStarsForest;
	public tk2dTextMesh txtStarsOcean;
	public tk2dTextMesh txtStarsDesert;
	// Use this for initialization
	void Start () 
	{
		btnField.SetListenerObject(gameObject);
		btnForest.SetListenerObject(gameObject);
		btnOcean.SetListenerObject(gameObject);
		btnDesert.SetListenerObject(gameObject);
		
		btnField.AddEventListener("onField");
		btnForest.AddEventListener("onForest");
		btnOcean.AddEventListener("onOcean");
		btnDesert.AddEventListener("onDesert");
		
		InitialiseStars();
	}
	
	private void InitialiseStars()
	{
		int totalStars = PlayerProfile.GetTotalStars();
		// A negative current level marks an area as locked, and setting it to 0 here writes the
		// unlock into PlayerProfile. This must run before the labels below so that a newly
		// unlocked area is shown as open.
		if(totalStars >= PlayerProfile.starsToUnlockDesert && PlayerProfile.CurLevelDesert < 0)
		{
			PlayerProfile.CurLevelDesert = 0;
		}
		if(totalStars >= PlayerProfile.starsToUnlockOcean && PlayerProfile.CurLevelOcean < 0)
		{
			PlayerProfile.CurLevelOcean = 0;
		}
		if(totalStars >= PlayerProfile.starsToUnlockForest && PlayerProfile.CurLevelForest < 0)
		{
			PlayerProfile.CurLevelForest = 0;
		}
		
		txtStarsField.text = PlayerProfile.TotalStarsField() + "/" + "36";
		if(PlayerProfile.CurLevelForest <0)
		{
			// If the requirement were 25 and the total were 18, this would read "18/25 required."
			// and the button would be disabled.
			txtStarsForest.text = totalStars + "/" + PlayerProfile.starsToUnlockForest + " required.";
			btnForest.Deactivate();
		}
		else
		   txtStarsForest.text = PlayerProfile.TotalStarsForest() + "/" + "36";
		
		if(PlayerProfile.CurLevelOcean <0)
		{
			txtStarsOcean.text = totalStars + "/" + PlayerProfile.starsToUnlockOcean + " required.";
			btnOcean.Deactivate();
		}
		else
		   txtStarsOcean.text = PlayerProfile.TotalStarsOcean() + "/" + "36";
		
		if(PlayerProfile.CurLevelDesert <0)
		{
			txtStarsDesert.text = totalStars + "/" + PlayerProfile.starsToUnlockDesert + " required.";
			btnDesert.Deactivate();
		}
		else
		   txtStarsDesert.text = PlayerProfile.TotalStarsDesert() + "/" + "36";
		
		// tk2dTextMesh text changes take effect only after Commit.
		txtStarsField.Commit();
		txtStarsForest.Commit();
		txtStarsOcean.Commit();
		txtStarsDesert.Commit();
	}
	
	public void onField()
	{
		Messenger<EnvironmentType>.Invoke("EnvironmentSelected", EnvironmentType.Field);
	}
	
	public void onForest()
	{
		Messenger<EnvironmentType>.Invoke("EnvironmentSelected", EnvironmentType.Forest);
	}
	
	public void onOcean()
	{
		Messenger<EnvironmentType>.Invoke("EnvironmentSelected", EnvironmentType.Ocean);
	}
	
	public void onDesert()
	{
		Messenger<EnvironmentType>.Invoke("EnvironmentSelected", EnvironmentType.Desert);
	}
}
