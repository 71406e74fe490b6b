/*
 * Holds the level definitions for the four environments, each decoded from a JSON text asset into
 * a hashtable keyed by the level ID's string form. Awake builds all four maps and applies the
 * inspector overrides to GlobalVariables. It then stores the GameLevel for the current environment
 * and level in GlobalVariables.gameLevel. Other code reaches the maps through the lazily found
 * singleton and GetLevelInfo.
 */
using UnityEngine;
using System.Collections;

public class LevelsConfig : MonoBehaviour {

	public int levelToLoad;
    public TextAsset configField;
    public TextAsset configForest;
    public TextAsset configOcean;
    public TextAsset configDesert;

  	static LevelsConfig s_Instance = null;

	protected Hashtable levelIDMap_Field;
	protected Hashtable levelIDMap_Forest;
	protected Hashtable levelIDMap_Ocean;
	protected Hashtable levelIDMap_Desert;

	public EnvironmentType environment = EnvironmentType.None;

	public static LevelsConfig instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (LevelsConfig)) as LevelsConfig;
				if (s_Instance == null)
				{
					Debug.Log("Could not locate an LevelsConfig object. \n You have to have exactly one LevelsConfig in the scene.");
				}
			}
			 
			return s_Instance;
		}
	}	
	//------------------------------------
	void OnApplicationQuit() {
 		s_Instance = null;
	}

	// Use this for initialization
	void Awake () {
		levelIDMap_Field = new Hashtable();
		levelIDMap_Forest = new Hashtable();
		levelIDMap_Ocean = new Hashtable();
		levelIDMap_Desert = new Hashtable();

        LoadLevelConfig(levelIDMap_Field, configField);
        LoadLevelConfig(levelIDMap_Forest, configForest);
        LoadLevelConfig(levelIDMap_Ocean, configOcean);
        LoadLevelConfig(levelIDMap_Desert, configDesert);
        	
	
		// A levelToLoad of -1 keeps the curLevel already in GlobalVariables, and any other value
		// overrides it.
		if (levelToLoad != -1)
		{
			GlobalVariables.curLevel = levelToLoad;
		}	

		// None means the environment is taken from GlobalVariables, while a value set in the
		// inspector is written into GlobalVariables instead.
		if (environment == EnvironmentType.None) {
			environment = GlobalVariables.environmentType;
		}
		else
		{
			GlobalVariables.environmentType = environment;
		}

		GlobalVariables.gameLevel = GetLevelInfo(environment, GlobalVariables.curLevel);

		// If no level matched, gameLevel is null and reading its ID here throws.
		print("Level Info loaded : " + GlobalVariables.gameLevel.ID);
	}

    private void LoadLevelConfig(Hashtable levelMap, TextAsset txtAsset)
    {
        ArrayList list = MiniJSON.jsonDecode(txtAsset.text) as ArrayList;

        foreach (Hashtable levelData in list)
        {          
            GameLevel info = new GameLevel();
            info.SetData(levelData, false);
            // Hashtable.Add throws on an ID repeated within one file.
            levelMap.Add(info.ID.ToString(), info);           
        }
    }

	//------------------------------------
	public GameLevel GetLevelInfo(EnvironmentType type, double index)
	{
		// The empty table is only kept for an environment without a case, such as None, so the
		// lookup then yields null.
		Hashtable table = new Hashtable();
		switch (type) {
			case EnvironmentType.Field: 
				table = levelIDMap_Field; 
				break;
			case EnvironmentType.Forest: 
				table = levelIDMap_Forest; 
				break;
			case EnvironmentType.Ocean: 
				table = levelIDMap_Ocean; 
				break;
			case EnvironmentType.Desert: 
				table = levelIDMap_Desert; 
				break;
		}

		// The key is index.ToString(), so index 5 looks up "5", which must equal the string form
		// of some level's ID. A missing key yields null.
		return (GameLevel)table[index.ToString()];
	}
}
