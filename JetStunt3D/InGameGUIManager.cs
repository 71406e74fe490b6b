/*
 * Drives the in-game HUD: it finds its text meshes and buttons by scene name in Awake, shows
 * rings, coins, health and level number from LevelBehaviors' static counters, and opens the pause
 * or summary menu through InGameMenuSystem. The bActive flag lets only one menu open at a time.
 * onPause and ShowSummaryMenu clear it, and InGameMainMenu sets it back once its buttons are gone.
 * Other scripts reach the single instance through the lazily found static property.
 */
using UnityEngine;

public class InGameGUIManager : MonoBehaviour 
{
	private static InGameGUIManager s_Instance = null;
	public static InGameGUIManager instance
	{
		get
		{
			// Looked up once with FindObjectOfType and cached; if no instance exists it logs and
			// returns null.
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof(InGameGUIManager) ) as InGameGUIManager;
				if( s_Instance == null )
				{
					Debug.Log( "Could not locate an InGameGUIManager object. \n You have to have exactly one InGameGUIManager in the scene." );
				}
			}
			
			return s_Instance;
		}
	}
	
	private void OnApplicationQuit()
	{
		s_Instance = null;
	}

	private GameObject Healthbar;
	private GameObject HealthbarBack;
	private GameObject PlayerLogo;

	private GameObject Btn_Pause;
	private GameObject Btn_Speaker;
	private GameObject Btn_Info;
	private GameObject Btn_Camera;

	private tk2dTextMesh Txt_Rings;
	private tk2dTextMesh Txt_Coins;
	private tk2dTextMesh Txt_Timer;

	private GameObject objHealthbar;
	private GameObject objHealthbarBack;

	private QuadButton btnPause;
	private QuadButton btnSpeaker;
	private QuadButton btnInfo;
	private QuadButton btnCamera;
	private bool bShowObjective = true;

	public bool bActive = true;
	public int RingsLeft{get;set;}

	void Awake()
	{
		objHealthbar = GameObject.Find("HealthBar");
		// These names must exist in the scene; a missing one makes GetComponent throw on null.
		Txt_Rings = GameObject.Find("Txt_Rings").GetComponent<tk2dTextMesh>();
		Txt_Coins = GameObject.Find("Txt_Coins").GetComponent<tk2dTextMesh>();
		btnPause = GameObject.Find("btnPause").GetComponent<QuadButton>();
		btnCamera = GameObject.Find("btnCamera").GetComponent<QuadButton>();

		btnPause.AddEventListener(this.gameObject, "onPause");
		btnCamera.AddEventListener(this.gameObject, "onCamera");

		UpdateScore();
		ArrangeGUIs();
	}

	void Start () 
	{
		tk2dTextMesh textMesh = GameObject.Find("Txt_LevelNo").GetComponent<tk2dTextMesh>();
		textMesh.text = "Level - " + (GlobalVariables.curLevel + 1).ToString();
		textMesh.Commit();
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!GlobalVariables.bShowingPopupBox)
			{
				onPause();
			}
		}
	}

	private void ArrangeGUIs()
	{
		GameObject leftPane = GameObject.Find("LeftPane");
		GameObject rightPane = GameObject.Find("RightPane");

		// The left pane moves by the world-space offset and the right pane by its negative, so
		// both shift by the same amount in opposite directions.
		Vector3 offsetPos = Utility.ScreenToWorldPoint(Utility.GetOffsetPos());
		print("Offset position : " + offsetPos);

		leftPane.transform.Translate(offsetPos);
		rightPane.transform.Translate(-offsetPos);
	}
	
	public void ShowSummaryMenu()
	{
		if(!bActive)
			return;
		bActive = false;
		InGameMenuSystem.instance.CreateMenu(EMenu.SummaryMenu);
		LevelBehaviors.bLevelFinished = true;
	}
	
	public void UpdateHealth()
	{
		if(objHealthbar)
		{
			// Health 0 to 100 maps to an x-scale of 0 to 1, e.g. 67 gives 0.67.
			objHealthbar.transform.localScale = new Vector3(LevelBehaviors.PlayerHealth/100.0f, 1, 1);
		}
	}

	public void UpdateScore()
	{
		Txt_Rings.text = LevelBehaviors.RingsPassed.ToString() + "/" + LevelBehaviors.TotalRings;
		Txt_Coins.text = LevelBehaviors.CoinsCollected.ToString() + "/" + LevelBehaviors.TotalCoins;
		Txt_Rings.Commit();
		Txt_Coins.Commit();
	}
	
	public void onPause()
	{
		if(!bActive)
			return;
		bActive = false;
		InGameMenuSystem.instance.CreateMenu(EMenu.MainMenu);
		// A time scale of 0 freezes scaled time until a menu button sets it back to 1.
		Time.timeScale = 0.0f;
	}
	
	public void onSpeaker()
	{
		
	}
	
	public void onCamera()
	{
		if(!bActive)
			return;

		// Cycles the views 0, 1, 2, then back to 0.
		PlayerProfile.CurCameraView++;
		if(PlayerProfile.CurCameraView > 2)
		{
			PlayerProfile.CurCameraView = 0;
		}

		CameraControl.instance.ChangeCamera(PlayerProfile.CurCameraView);
	}

}
