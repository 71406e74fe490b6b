/*
 * Loads the menu's button, HUD, dialog-box and icon prefabs and its sound-effect clips from
 * Resources into public static fields, so other scripts read them as MenuResources fields without
 * a reference to this instance. Every loader builds a Resources path from a folder prefix plus an
 * asset name. A missing asset leaves its field null and is only printed, so loading carries on.
 * Jet images and environments have their own loaders that fill static arrays, and UnloadAllAssets
 * passes every field and array entry to Resources.UnloadAsset.
 */
using UnityEngine;

public class MenuResources : MonoBehaviour 
{
	/// <summary>
	/// Button prefabs filled by LoadButtons; a field is null when its asset is missing from the
	/// Buttons folder.
	/// </summary>
	public static GameObject btnLarge;
	public static GameObject btnRate;
	public static GameObject btnRounded;
	public static GameObject btnRoundedTran;
    public static GameObject btnFacebook;
    public static GameObject btnMusic;
    public static GameObject GameLogo;
    public static GameObject Planes;
    /// <summary>
    /// Index-aligned pair: entry i of each array comes from position i of the large and small name
    /// lists in LoadJetImages.
    /// </summary>
    public static GameObject[] Static_JetImages;
    public static GameObject[] Static_JetImagesSmall;
    /// <summary>
    /// Filled by LoadEnvironments, one entry per name in its list and in that order, so index 0 is
    /// Field_Normal and index 10 is Desert_Rain.
    /// </summary>
    public static GameObject[] Static_Environments;
    public static GameObject Quad_TopLayer;

	// For making box
	public static GameObject CreditsBox;
    public static GameObject EnvironmentsSelectionBox;
    public static GameObject LevelSelectionBox;
    public static GameObject LoadingBox;
	public static GameObject ObjectivesBox;
	public static GameObject SummaryBox;
	public static GameObject AchievementsBox;
	public static GameObject AchievementItem;
	public static GameObject RatingBox;
	public static GameObject MessageBox;
    public static GameObject StoreBox;
    public static GameObject DailyRewardsBox;
    public static GameObject DailyRewardItem;
    public static GameObject MoreGamesBox;
    public static GameObject MoreGameItem;
    public static GameObject InGameTutorialBox;
    public static GameObject TutorialsBox;
	
	/// <summary>
	/// Clips set by LoadSoundEffects; a missing clip leaves its field null and is only logged.
	/// </summary>
	public static AudioClip SFX_BombFire;
	public static AudioClip SFX_CollectItem;
	public static AudioClip SFX_CoinCollect;
	public static AudioClip SFX_ButtonClick;
	public static AudioClip SFX_Error;
	public static AudioClip SFX_Explosion;
    public static AudioClip SFX_StarsExplosion;
	public static AudioClip SFX_GoThrough;
    public static AudioClip SFX_GoThroughA;
	public static AudioClip SFX_LevelCompleted;
    public static AudioClip SFX_LevelFailed;
	public static AudioClip SFX_Hit;
	
	/// <summary>
	/// Indexed by the integer value of IconType: Icons[i] holds the prefab whose asset name is
	/// ((IconType)i).ToString().
	/// </summary>
	public static GameObject[] Icons;
	
	public MenuResources() { }
	
	/// <summary>
	/// Loading in Awake sets the static fields before any Start method of objects loaded with the
	/// scene reads them. The loaders do not depend on each other, so their order here does not
	/// matter.
	/// </summary>
	public void Awake()
	{
		LoadButtons();
		LoadIcons();
		LoadHUDs();
		LoadCustoms();
        LoadSoundEffects();
	}
	
	/// <summary>
	/// LoadObject reports each missing button itself, so no separate check follows.
	/// </summary>
	void LoadButtons()
	{
		string path = "2DToolkitResources/Buttons/";
		btnLarge = LoadObject(path, "btnLarge");
        btnRate = LoadObject(path, "btnRate");
        btnRounded = LoadObject(path, "btnRounded");
        btnRoundedTran = LoadObject(path, "btnRoundedTran");
        btnFacebook = LoadObject(path, "btnFacebook");
        btnMusic = LoadObject(path, "btnMusic");
	}
	
	void LoadHUDs()
	{
		string path = "2DToolkitResources/HUDs/";
		GameLogo = LoadObject(path, "GameLogo");
		Planes = LoadObject(path, "Planes");

		CheckObject(GameLogo, "GameLogo");
		CheckObject(Planes, "Planes");
	}
	
	void LoadCustoms()
	{
		string path = "2DToolkitResources/Customs/";
		Quad_TopLayer = LoadObject(path, "Quad_TopLayer");
		CreditsBox = LoadObject(path, "CreditsBox");
        EnvironmentsSelectionBox = LoadObject(path, "EnvironmentsSelectionBox");
        LevelSelectionBox = LoadObject(path, "LevelSelectionBox");
        LoadingBox = LoadObject(path, "LoadingBox");
        ObjectivesBox = LoadObject(path, "ObjectivesBox");
        SummaryBox = LoadObject(path, "SummaryBox");
        MoreGamesBox = LoadObject(path, "MoreGamesBox");
        MoreGameItem = LoadObject(path, "MoreGameItem");
        AchievementsBox = LoadObject(path, "AchievementsBox");
        AchievementItem = LoadObject(path, "AchievementItem");
        MessageBox = LoadObject(path, "MessageBox");
        RatingBox = LoadObject(path, "RatingBox");
        StoreBox = LoadObject(path, "StoreBox");
        InGameTutorialBox = LoadObject(path, "InGameTutorialBox");
        TutorialsBox = LoadObject(path, "TutorialsBox");
        DailyRewardsBox = LoadObject(path, "DailyRewardsBox");
        DailyRewardItem = LoadObject(path, "DailyRewardItem");
	}
	
	void LoadIcons()
	{
		string path = "2DToolkitResources/HUDs/";
		// Fixed at 16 entries, so the loop maps indices 0 to 15 onto IconType values and the
		// enum's first 16 values must match asset names in this folder. An index with no named
		// IconType member turns into its digits, such as "15", and that name is looked up instead.
		Icons = new GameObject[16];
		
		for(int i=0;i<16;i++)
		{
			string name = ((IconType)i).ToString();
			
			// The explicit cast throws if an asset with this name exists but is not a GameObject;
			// a missing asset gives null and is only reported by CheckObject.
			Icons[i] = (GameObject)Resources.Load(path + name);
			CheckObject(Icons[i], name);
		}
	}
    
    void LoadSoundEffects()
    {
        string path = "SoundEffects/SFXs/";
		// Each cast throws if the named asset is not an AudioClip; a missing clip is null and is
		// reported by the checks below.
		SFX_BombFire = (AudioClip)Resources.Load(path + "SFX_BombFire");
		SFX_CollectItem = (AudioClip)Resources.Load(path + "SFX_CollectItem");
		SFX_CoinCollect = (AudioClip)Resources.Load(path + "SFX_CoinCollect");
		SFX_ButtonClick = (AudioClip)Resources.Load(path + "SFX_ButtonClick");
		SFX_Error = (AudioClip)Resources.Load(path + "SFX_Error");
		SFX_Explosion = (AudioClip)Resources.Load(path + "SFX_Explosion");
        SFX_StarsExplosion = (AudioClip)Resources.Load(path + "SFX_StarsExplosion");
		SFX_GoThrough = (AudioClip)Resources.Load(path + "SFX_GoThrough");
        SFX_GoThroughA = (AudioClip)Resources.Load(path + "SFX_GoThroughA");
		SFX_LevelCompleted = (AudioClip)Resources.Load(path + "SFX_LevelCompleted");
        SFX_LevelFailed = (AudioClip)Resources.Load(path + "SFX_LevelFailed");
		SFX_Hit = (AudioClip)Resources.Load(path + "SFX_Hit");
		
		CheckAudioClip(SFX_BombFire, "SFX_BombFire");
		CheckAudioClip(SFX_CollectItem, "SFX_CollectItem");
		CheckAudioClip(SFX_CoinCollect, "SFX_CoinCollect");
		CheckAudioClip(SFX_ButtonClick, "SFX_ButtonClick");
		CheckAudioClip(SFX_Error, "SFX_Error");
		CheckAudioClip(SFX_Explosion, "SFX_Explosion");
        CheckAudioClip(SFX_StarsExplosion, "SFX_StarsExplosion");
		CheckAudioClip(SFX_GoThrough, "SFX_GoThrough");
        CheckAudioClip(SFX_GoThroughA, "SFX_GoThroughA");
		CheckAudioClip(SFX_LevelCompleted, "SFX_LevelCompleted");
        CheckAudioClip(SFX_LevelFailed, "SFX_LevelFailed");
		CheckAudioClip(SFX_Hit, "SFX_Hit");
    }
	
	void LoadJetImages()
	{
        string path = "QuadUIResources/JetImages/Prefabs/";
		string[] JetImages =  { "Static_Jet01", "Static_Jet02", "Static_Jet03", "Static_Jet04", "Static_Jet05" };
		string[] smallJetImages =  { "Static_SmallJet01", "Static_SmallJet02", "Static_SmallJet03", "Static_SmallJet04", "Static_SmallJet05" };
		// Count must not exceed the length of either name list, or the loop indexes past its end.
		int Count = 5;
		Static_JetImages = new GameObject[Count];
		Static_JetImagesSmall = new GameObject[Count];
		
		for (int i = 0; i < Count; i++)
		{
			Static_JetImages[i] = (GameObject)Resources.Load(path + JetImages[i]);
			Static_JetImagesSmall[i] = (GameObject)Resources.Load(path + smallJetImages[i]);
		}
	}
	
	void LoadEnvironments()
	{
		string path = "QuadUIResources/Environments/Prefabs/";
		string[] Environments =  { "Field_Normal", "Field_Rain", "Field_Snow", "Forest_Normal", "Forest_Rain", "Forest_Snow", "Ocean_Normal", "Ocean_Rain", "Ocean_Snow" , "Desert_Normal" , "Desert_Rain" };
		
		// Sizing the array from the name list keeps the two in step when names are added or
		// removed.
		Static_Environments = new GameObject[Environments.Length];

		for (int i = 0; i < Static_Environments.Length; i++)
		{
			Static_Environments[i] = (GameObject)Resources.Load(path + Environments[i]);
		}
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	/// <summary>
	/// UnloadObject skips null fields, so assets that never loaded are passed over. The foreach
	/// loops read the arrays themselves, so each array must have been created by its loader before
	/// this runs.
	/// </summary>
	void UnloadAllAssets()
	{
		UnloadObject(btnLarge);
        UnloadObject(btnRate);
        UnloadObject(btnRounded);
        UnloadObject(btnRoundedTran);
        UnloadObject(btnFacebook);
        UnloadObject(btnMusic);
		UnloadObject(GameLogo);
		UnloadObject(Planes);
		UnloadObject(Quad_TopLayer);
		UnloadObject(CreditsBox);
        UnloadObject(EnvironmentsSelectionBox);
        UnloadObject(LevelSelectionBox);
        UnloadObject(LoadingBox);
        UnloadObject(ObjectivesBox);
        UnloadObject(SummaryBox);
        UnloadObject(AchievementsBox);
        UnloadObject(AchievementItem);
        UnloadObject(RatingBox);
        UnloadObject(MessageBox);
        UnloadObject(StoreBox);
        UnloadObject(DailyRewardsBox);
        UnloadObject(DailyRewardItem);
        UnloadObject(MoreGamesBox);
        UnloadObject(MoreGameItem);
        UnloadObject(InGameTutorialBox);
        UnloadObject(TutorialsBox);

        UnloadObject(SFX_BombFire);
		UnloadObject(SFX_CollectItem);
		UnloadObject(SFX_CoinCollect);
		UnloadObject(SFX_ButtonClick);
		UnloadObject(SFX_Error);
		UnloadObject(SFX_Explosion);
        UnloadObject(SFX_StarsExplosion);
		UnloadObject(SFX_GoThrough);
        UnloadObject(SFX_GoThroughA);
		UnloadObject(SFX_LevelCompleted);
        UnloadObject(SFX_LevelFailed);
		UnloadObject(SFX_Hit);
		
		foreach(GameObject obj in Static_JetImages)
		{
			UnloadObject(obj);
		}
		
		foreach(GameObject obj in Static_JetImagesSmall)
		{
			UnloadObject(obj);
		}
		
		foreach(GameObject obj in Static_Environments)
		{
			UnloadObject(obj);
		}
		
		foreach(GameObject obj in Icons)
		{
			UnloadObject(obj);
		}
	}
	
	/// <summary>
	/// Returns the loaded prefab, or prints the name and returns null when the path matches no
	/// asset.
	/// </summary>
	public static GameObject LoadObject(string path, string name)
	{
		GameObject obj = (GameObject)Resources.Load(path + name);
		
		// Unity's Object bool conversion is false for null and for destroyed objects, so both
		// cases take this branch.
		if(!obj)
		{
			print(name + " : Not Loaded");
			return null;
		}
		return obj;
	}
	
	/// <summary>
	/// Takes Object so one helper serves both GameObjects and AudioClips; null or destroyed objects
	/// are ignored.
	/// </summary>
	public static void UnloadObject(Object obj)
	{
		if(obj)
		{
			Resources.UnloadAsset(obj);
		}
	}
	
	/// <summary>
	/// Only logs; it neither throws nor replaces the missing object, so callers keep running with a
	/// null field.
	/// </summary>
	public static void CheckObject(GameObject obj, string Name)
	{
		if(!obj)
		{
			print(Name + " : Not Loaded");
		}
	}
    
    public static void CheckAudioClip(AudioClip obj, string Name)
	{
		if(!obj)
		{
			print(Name + " : Not Loaded");
		}
	}
}
