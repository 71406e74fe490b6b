/*
 * Drives a chase camera around the object tagged Player, easing its distance, height, yaw and
 * field of view toward targets set by one of three saved view presets. Start applies the saved
 * preset and turns on rain or snow by environment and level, then looks up the player a tenth of a
 * second later. Update does nothing until that lookup succeeds or once the level ends.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    private static CameraControl s_Instance = null;
	
    public static CameraControl instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(CameraControl)) as CameraControl;
                if (s_Instance == null) {
                    Debug.Log ("Could not locate an CameraControl object. \n You have to have exactly one CameraControl in the scene.");
                }
            }
            return s_Instance;
        }
    }
	
    void OnApplicationQuit() {
        s_Instance = null;
    }
	
	
	public GameObject objRain;
	public GameObject objSnow;

	
	private Transform target;
	private float cur_cameraRotation;
	private float tar_cameraRotation;
	
	private float curDistance = -80f;
	private float targetDistance = -80f;
	
	int curCamType = 1;
	private float curFOV = 45f, targetFOV = 45f;
	private float height = 12f;
   	private float rotationDamp = 1f;
	
	void Start()
	{
		// just to make sure it invokes after the player object is created
		Invoke("FindPlayer", 0.1f);
		curCamType = PlayerProfile.CurCameraView;
		ChangeCamera(curCamType);
		
		objRain.SetActive(false);
		objSnow.SetActive(false);
		// Desert shows rain from level 3; other environments show rain from level 4 and snow
		// instead of rain from level 8, so level 9 elsewhere gets snow only.
		if (GlobalVariables.environmentType == EnvironmentType.Desert)
		{
			if (GlobalVariables.curLevel >= 3)
				objRain.SetActive(true);
		}
		else
		{
			if (GlobalVariables.curLevel >= 8)
				objSnow.SetActive(true);
			else if (GlobalVariables.curLevel >= 4)
				objRain.SetActive(true);
		}
	}
	
	void FindPlayer()
	{
		target = GameObject.FindWithTag("Player").transform;
	}
		
	void Update () 
	{
		if (!target || LevelBehaviors.bLevelFinished)
			return;
		
		CameraControl2D();
	}
	
	
	public void ChangeCamera(int type)
	{
		// The view is saved to the profile so the next Start restores it; a value outside 0 to 2
		// is still saved but leaves the current targets unchanged.
		PlayerProfile.CurCameraView = type;
		switch(type)
		{
			case 0: 
				targetDistance = -50f;
				height = 15f;
				targetFOV = 60;
				tar_cameraRotation = 30;
				break;
				
			case 1:
				targetDistance = -60f;
				height = 12f;
				targetFOV = 45;
				tar_cameraRotation = 0;
				break;
				
			case 2:
				targetDistance = -80f;
				height = 18f;
				targetFOV = 45;
				tar_cameraRotation = 0;
				break;
		}
	}
	
	void CameraControl2D()
	{
		float deltaTime = Time.deltaTime;
		// Each value closes a fraction of the remaining gap per frame: at 60 fps about 1.7 percent
		// for yaw and height, and 3.3 percent for distance and FOV.
		cur_cameraRotation = Mathf.LerpAngle(cur_cameraRotation, 
		                                     tar_cameraRotation, 
		                                     rotationDamp * deltaTime);
	
		Quaternion currentRotation = Quaternion.Euler (0, cur_cameraRotation , 0);
	
		float aimHeight = target.transform.position.y + height;
		float currentHeight = transform.position.y;
	
		currentHeight = Mathf.Lerp(currentHeight, aimHeight, rotationDamp * deltaTime);
		curDistance = Mathf.Lerp(curDistance, targetDistance, rotationDamp * deltaTime*2f);
	
		curFOV = Mathf.Lerp(curFOV, targetFOV, rotationDamp * deltaTime*2f);
		Camera.main.fieldOfView = curFOV;
		// Distances are negative, so the subtraction flips direction: at -60 and zero yaw the
		// camera sits 60 units along +z from the target, then turns to face it.
		Vector3 aimPosition = target.transform.position - currentRotation * Vector3.forward * curDistance;
		aimPosition.y = currentHeight;
		transform.position = aimPosition; 	
		transform.LookAt(target.transform);	
		
		
	}
}
