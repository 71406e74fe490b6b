/*
 * A loading popup that waits one second after it appears, shows a cached "gamestart" interstitial
 * through AdsManager if one is ready, then loads the Game scene.
 */
using UnityEngine;

public class LoadingBox : MonoBehaviour 
{
	public GameObject objBoxLeft;
	public GameObject objBoxRight;
	public GameObject txtLoading;
	
	public static GameObject Create()
	{
	    return (GameObject)Instantiate(MenuResources.LoadingBox);
	}
	
	void Start ()
	{
		Invoke("LoadGame", 1.0f);
	}
	
	void LoadGame()
	{
		if(AdsManager.instance.HasCacheInterstitial("gamestart", false))
		   AdsManager.instance.ShowAds("gamestart", false);
		Application.LoadLevel("Game");
		print ("Loading level : " + GlobalVariables.curLevel);
		print ("Rnvironment : " + GlobalVariables.environmentType);
	}
}
