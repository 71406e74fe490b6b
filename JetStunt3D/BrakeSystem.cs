/*
 * Tracks a brake charge from 0 to 100 that drains while braking and refills otherwise, showing it
 * as the x scale of progressBar. Other code reaches the one scene instance through the static
 * instance property, which finds it on first use and is cleared on quit.
 */
using UnityEngine;

public class BrakeSystem : MonoBehaviour {
	
	private static BrakeSystem s_Instance = null;
	public static BrakeSystem instance{
		get {
			if (s_Instance == null){
				s_Instance = FindObjectOfType(typeof(BrakeSystem)) as BrakeSystem;
				if (s_Instance == null)
					Debug.Log("Could not locate an BrakeSystem object. \n You have to have exactly one BrakeSystem in the scene.");
			}
			return s_Instance;
		}
	}
	
	public GameObject progressBar;
	
	float curPercentage = 0;
	bool bUsingBrake;

	void OnApplicationQuit() {
		s_Instance = null;
	}
	
	// Use this for initialization
	void Start () {
		bUsingBrake = false;
		curPercentage = 100;
	}
	
	public void UseBrake(){
		bUsingBrake = true;
	}
	
	public void StopBrake(){
		bUsingBrake = false;
	}
	
	public bool bCanUse(){
		if (curPercentage >= 10){
			return true;
		}
		return false;
	}
	// Update is called once per frame
	void Update () {
		if (bUsingBrake){
			// Drains at 30 units per second and refills at 15, so a full 100 empties in about 3.3
			// s and takes about 6.7 s to refill from 0; UseBrake does not consult bCanUse itself.
			curPercentage -= 30 * Time.deltaTime;
		}
		else {
			curPercentage += 15 * Time.deltaTime;
		}
		
		curPercentage = Mathf.Clamp(curPercentage, 0, 100);
		float percentage = curPercentage/100;
		
		progressBar.transform.localScale = new Vector3(percentage, 1, 1);
	}
}
