/*
 * Runs a level: InitialiseLevel resets the static counters, spawns the environment, the chosen jet
 * and the ring layout, then refreshes the HUD. Rings, coins and hits arrive through ReduceRing,
 * AddCoin and ReduceLife, which update the static state and InGameGUIManager. EndLevel acts once
 * per level. It scores stars from remaining health, decides win or loss and opens the summary
 * menu. Because the counters are static, other scripts read progress without the instance.
 */
using UnityEngine;

public class LevelBehaviors : MonoBehaviour 
{
	private static LevelBehaviors s_Instance = null;
	public static LevelBehaviors instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof(LevelBehaviors) ) as LevelBehaviors;
				if( s_Instance == null )
				{
					Debug.Log( "Could not locate an LevelBehaviors object. \n You have to have exactly one LevelBehaviors in the scene." );
				}
			}
			
			return s_Instance;
		}
	}

	private void OnApplicationQuit()
	{
		s_Instance = null;
	}

	public static int PlayerHealth = 0;
	public static int maxLife = 0;
	public static int lifeLeft = 0;

	public static int TotalRings = 0;
	public static int RingsLeft = 0;
	public static int RingsPassed = 0;

	public static int levelStars = 0;

	public static int TotalCoins = 0;
	public static int CoinsCollected = 0;

	public static bool bTimerStarted = false;
	public static bool bLevelFinished = false;
	public static bool bPlayerDead = false;
	public static bool bLevelWon = false;
	public float elapsedTime = 0.0f;

	private GameLevel gameLevel;
	private Transform SpawnPoint;
	private GameObject planeObj;

	private GameObject startPoint;

	// Use this for initialization
	void Start () 
	{
		InitialiseLevel(GlobalVariables.gameLevel);
	}

	/// <summary>
	/// Static fields keep their values across scene loads, so each must be reset here before the
	/// level is built.
	/// </summary>
	public void InitialiseLevel(GameLevel level)
	{
		gameLevel = level;
		TotalRings = (int)gameLevel.RingsToPass;
		TotalCoins = (int)gameLevel.CoinsToCollect;
		RingsLeft = TotalRings;
		RingsPassed = 0;
		CoinsCollected = 0;
		bTimerStarted = false;
		bLevelFinished = false;
		bPlayerDead = false;
		bLevelWon = false;
		elapsedTime = 0.0f;
		PlayerHealth = 100;
		levelStars = 0;
		ConstructEnvironment();
		ConstructLevel();
		InGameGUIManager.instance.UpdateHealth();
		InGameGUIManager.instance.UpdateScore();
	}
	
	private void ConstructEnvironment()
	{
		GameObject env = null;
		GameObject components = null;

		print("Constructing environment : " + GlobalVariables.environmentType);

		// Levels 0 to 3 use the normal variant, 4 to 7 rain and 8 or more snow. Desert has no
		// snow, so 8 or more stays rain.
		switch(GlobalVariables.environmentType)
		{
			case EnvironmentType.Field :
				if(GlobalVariables.curLevel >= 8)
				{
					env = GameResources.Field_Snow;
				}
				else if(GlobalVariables.curLevel >= 4)
				{
					env = GameResources.Field_Rain;
				}
				else
				{
					env = GameResources.Field_Normal;
				}
				components = GameResources.GameComponents_Field;
				break;
			case EnvironmentType.Forest :
				if(GlobalVariables.curLevel >= 8)
				{
					env = GameResources.Forest_Snow;
				}
				else if(GlobalVariables.curLevel >= 4)
				{
					env = GameResources.Forest_Rain;
				}
				else
				{
					env = GameResources.Forest_Normal;
				}
				components = GameResources.GameComponents_Forest;
				break;
			case EnvironmentType.Ocean :
				if(GlobalVariables.curLevel >= 8)
				{
					env = GameResources.Ocean_Snow;
				}
				else if(GlobalVariables.curLevel >= 4)
				{
					env = GameResources.Ocean_Rain;
				}
				else
				{
					env = GameResources.Ocean_Normal;
				}
				components = GameResources.GameComponents_Ocean;
				break;
			case EnvironmentType.Desert :
				if(GlobalVariables.curLevel >= 4)
				{
					env = GameResources.Desert_Rain;
				}
				else
				{
					env = GameResources.Desert_Normal;
				}
				components = GameResources.GameComponents_Desert;
				break;
		}

		Instantiate(components);
		Instantiate(env);
	}

	private void ConstructLevel()
	{
		startPoint = GameObject.Find("JetStartPoint");
		print("Creating jet : " + PlayerProfile.JetType);
		if(GameResources.Jets[0])
		{
			Instantiate(GameResources.Jets[(int)PlayerProfile.JetType], startPoint.transform.position, startPoint.transform.rotation);
		}
		else
		{
			print("Jet doesn't exist");
		}

		JetProperties jet = ConfigurationManager.instance.GetJetProperties(PlayerProfile.JetType);
		maxLife = jet.life;
		lifeLeft = maxLife;

		// Field levels 0 to 2 get one extra life, e.g. a jet life of 3 becomes 4.
		if(GlobalVariables.environmentType == EnvironmentType.Field && GlobalVariables.curLevel < 3)
		{
			maxLife += 1;
			lifeLeft = maxLife;
		}

		string name = string.Empty;
		switch(GlobalVariables.environmentType)
		{
			case EnvironmentType.Field :
				name = "Field_";
				break;
			case EnvironmentType.Forest :
				name = "Forest_";
				break;
			case EnvironmentType.Ocean :
				name = "Ocean_";
				break;
			case EnvironmentType.Desert :
				name = "Desert_";
				break;
		}

		// Level numbers are padded to two digits, e.g. Field level 7 loads "Field_07" and level 12
		// loads "Field_12".
		if(GlobalVariables.curLevel < 10)
		{
			name += "0" + GlobalVariables.curLevel.ToString();
		}
		else
		{
			name += GlobalVariables.curLevel.ToString();
		}

		print("Level Rings To Load : " + name);

		switch(GlobalVariables.environmentType)
		{
			case EnvironmentType.Field :
				Instantiate(GameResources.GetFieldRingByName(name));
				break;
			case EnvironmentType.Forest :
				Instantiate(GameResources.GetForestRingByName(name));
				break;
			case EnvironmentType.Ocean :
				Instantiate(GameResources.GetOceanRingByName(name));
				break;
			case EnvironmentType.Desert :
				Instantiate(GameResources.GetDesertRingByName(name));
				break;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// No time accrues while paused.
		if(GlobalVariables.bGamePaused)
		{
			return;
		}
		else
		{
			elapsedTime += Time.deltaTime;

			if(bPlayerDead && elapsedTime <= 5.0f)
			{
				elapsedTime = 0.0f;
			}
		}
	}

	public void ReduceLife(int num)
	{
		lifeLeft -= num;
		// Lives stay within 0 to 5.
		lifeLeft = Mathf.Clamp(lifeLeft, 0, 5);
		// Integer division: with maxLife 3 each life costs 33, so one hit leaves 67 health and
		// three hits leave 1.
		int val = 100 / maxLife;
		PlayerHealth -= (val*num);

		InGameGUIManager.instance.UpdateHealth();

		// Losing the last life ends the level as a loss unless every ring was already passed.
		if(lifeLeft <= 0)
		{
			EndLevel();
		}
	}

	public void ReduceRing()
	{
		RingsLeft--;
		RingsPassed++;
		PlayerProfile.RingsPassed++;
		InGameGUIManager.instance.RingsLeft = TotalRings - RingsLeft;
		InGameGUIManager.instance.UpdateScore();
		// Ending needs both all rings and all coins. EndLevel's bLevelFinished guard makes any
		// repeated delayed call do nothing.
		if(RingsLeft <= 0 && CoinsCollected >= TotalCoins)
		{
			Invoke("EndLevel", 0.5f);
		}
	}

	public void AddCoin()
	{
		CoinsCollected++;
		PlayerProfile.Coins += 1;
		PlayerProfile.CoinsCollected += 1;
		InGameGUIManager.instance.UpdateScore();
		if(RingsLeft <= 0 && CoinsCollected >= TotalCoins)
		{
			Invoke("EndLevel", 0.5f);
		}
	}

	public void StartTimer()
	{
		bTimerStarted = true;
	}

	public void EndLevel()
	{
		// Pause-menu Restart and Exit also set this flag, which blocks ending during their fade.
		if(bLevelFinished)
			return;

		bLevelFinished = true;
		// Broadcast before stars and win are set, so listeners reading levelStars or bLevelWon at
		// this point see the earlier values.
		Messenger<bool>.Invoke("LevelFinished", true);

		// Stars come from health: 70 or more gives 3, 50 to 69 gives 2, 20 to 49 gives 1. For
		// example, 67 after losing one of three lives gives 2.
		if(PlayerHealth >= 70)
		{
			levelStars = 3;
		}
		else if(PlayerHealth >= 50)
		{
			levelStars = 2;
		}
		else if(PlayerHealth >= 20)
		{
			levelStars = 1;
		}
		else
		{
			levelStars = 0;
		}

		// Winning depends only on rings; coins only affect when EndLevel is triggered.
		if(RingsLeft <= 0)
		{
			bLevelWon = true;
			PlayerControl.instance.DisableCollider();
		}
		else
		{
			bLevelWon = false;
		}

		InGameGUIManager.instance.ShowSummaryMenu();
	}
}
