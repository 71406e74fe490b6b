/*
 * Test screen for the ad wrapper: it sets up the shared AdunionIns in Awake and draws full-width
 * buttons that request each named full-screen ad point or a bottom-left banner. It also tears ads
 * down before quitting.
 */
using UnityEngine;

public class AdunionEntry : MonoBehaviour {
	// Use this for initialization
	void Awake ()
	{
		// Awake runs before any OnGUI, so the Java class handle already exists when the first
		// button is pressed.
		AdunionIns.Instance.InitAdunionInsCs ();
	}

	void Start ()
	{
	}

	void OnGUI(){
		//在按键上显示插页广告
		if(GUILayout.Button("Show game start ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
		{
			AdunionIns.Instance.ShowFullScreenAdCs ("gamestart");
		}
		//在按键上显示插页广告
		if(GUILayout.Button("Show game pause ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
		{
			AdunionIns.Instance.ShowFullScreenAdCs ("gamepause");
		}
		//在按键上显示插页广告
		if(GUILayout.Button("Show game exit ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
		{
			AdunionIns.Instance.ShowFullScreenAdCs ("gameexit");
		}
		//在按键上显示插页广告
		if(GUILayout.Button("Show game gift", GUILayout.Height(80), GUILayout.Width(Screen.width)))
		{
			AdunionIns.Instance.ShowFullScreenAdCs ("gamegift");
		}
		//在按键上显示插页广告
		if(GUILayout.Button("Show default", GUILayout.Height(80), GUILayout.Width(Screen.width)))
		{
			AdunionIns.Instance.ShowFullScreenAdCs ("gamedefault");
		}
		if(GUILayout.Button("Show banner ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
		{
			AdunionIns.Instance.ShowBannerAdCs (AdUnionBannerPos.POS_LEFT_BOTTOM);
		}
		GUILayout.Label ("Joymeng adunion for unity.");
	}

	// Update is called once per frame
	private long mPreTime;
	private long mCurTime;
	private long mFps = 0;
	void Update () {
		// On Android the back button is reported as Escape, so back or Home destroys ads and then
		// quits.
		if(Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown(KeyCode.Home))
		{
			AdunionIns.Instance.DestroyAdsCs();
			Application.Quit();
		}
	}
}
