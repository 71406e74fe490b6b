/*
 * Sets one area tile's star label at start. For an unlocked area it adds up the saved per-level
 * star scores and shows the total out of 36; otherwise it shows a fixed figure for that area.
 * Field has no locked case, so a locked Field keeps the label set in the scene.
 */
using UnityEngine;

public class EnvironmentSelection : MonoBehaviour 
{
    private QuadButton btnEnvironment;
	public EnvironmentType envType;
	public GameObject txtUnlockedAt;
	public GameObject objLocked;
	public TextMesh txtStars;
	private bool bUnlocked;
	private int numStarsAchieved;
	
	void Start () 
	{	
		bUnlocked = PlayerProfile.IsEnvironmentUnlocked(envType);
		if(bUnlocked == true)
		{
			switch(envType)
		    {
			   case EnvironmentType.Field:
				   // Level scores of, say, {3, 2, 0} add up to 5 and are shown as "5/36".
				   foreach(int num in PlayerProfile.GetLevelScoresArrayField())
				   {
					   numStarsAchieved += num;
				   }
				   break;
			   case EnvironmentType.Forest:
				   foreach(int num in PlayerProfile.GetLevelScoresArrayForest())
				   {
					   numStarsAchieved += num;
				   }
				   break;
			   case EnvironmentType.Ocean:
				   foreach(int num in PlayerProfile.GetLevelScoresArrayOcean())
				   {
					   numStarsAchieved += num;
				   }
				   break;
			   case EnvironmentType.Desert:
				   foreach(int num in PlayerProfile.GetLevelScoresArrayDesert())
				   {
					   numStarsAchieved += num;
				   }
				   break;
			}
			// The display total is fixed at 36 stars whatever the area, as on the selection box.
			txtStars.text = numStarsAchieved.ToString() + "/36";
		}
		else
		{
			switch(envType)
		    {
			   case EnvironmentType.Forest:
				   txtStars.text = "25";
				   break;
			   case EnvironmentType.Ocean:
				   txtStars.text = "50";
				   break;
			   case EnvironmentType.Desert:
				   txtStars.text = "75";
				   break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
