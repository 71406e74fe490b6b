/*
 * Builds the achievements list one transition time after Start. It decodes a JSON array from
 * achievementConfig and instantiates one AchievementItem row per entry. Each row is placed one
 * fixed step further from the spawn point and parented to it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AchievementsBox : MonoBehaviour 
{
	public TextAsset achievementConfig;	
	public Transform SpawnpointAchievements;

	List<GameObject> achList;

	string dataPath = string.Empty;

	//-------------------
	void Start () 
	{	
		achList = new List<GameObject>();
		Invoke("SpawnAchievements", GlobalVariables.transitionTime);
	}

	//-------------------
	void SpawnAchievements()
	{	
		// Every entry needs string fields Type, Name and Description, and Type must be an
		// AchievementType member name or Enum.Parse throws.
		ArrayList list = MiniJSON.jsonDecode(achievementConfig.text) as ArrayList;

		 
		Vector3 pos = SpawnpointAchievements.position;
		// The row step is what Utility.ScreenToWorldPoint returns for (0, 0.14, 0), so the third
		// row sits at the spawn point plus two steps.
		Vector3 move = Utility.ScreenToWorldPoint(new Vector3(0, 0.14f, 0));
		
		foreach (Hashtable data in list)
		{						
			AchievementType type = (AchievementType) Enum.Parse(typeof(AchievementType), (string) data["Type"]);
			string name = (string) data["Name"];
			string description = (string) data["Description"];

			GameObject obj = Instantiate(MenuResources.AchievementItem, pos, Quaternion.identity) as GameObject;
			obj.GetComponent<AchievementItem>().Initialise(type, name, description);
			obj.transform.parent = SpawnpointAchievements;
			pos += move;
			
			achList.Add(obj);
		}
	}
}
