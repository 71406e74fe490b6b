/*
 * Loads prefabs, particle effects, sound clips and ring pieces from Resources into static fields
 * in Awake, so other code reaches them through the class without a reference to this component.
 * Awake creates the four ring lists first, then fills each group; the GetXRingByName methods scan
 * those lists. LoadObject and CheckObject print a "Not Loaded" line when Resources.Load finds
 * nothing, and the field is left null. UnloadAllAssets hands the level, component, effect and
 * pickup prefabs to UnloadObject, which skips missing ones.
 */
using UnityEngine;
using System.Collections;

public class GameResources : MonoBehaviour {

	//Particle Prefabs

	public static GameObject Particle_fountainEffect;
	public static GameObject Particle_coinEffect;
	public static GameObject Particle_coinCollectionEffect;
	public static GameObject Particle_explosionEffect;
	public static GameObject Particle_bigExplosionEffect;
	public static GameObject Particle_SmallExplosion;
	public static GameObject Particle_GroundExplosion;

	//Levels Prefabs

	public static GameObject Prefab_Coin;
	public static GameObject Prefab_JetPack;
	public static GameObject Prefab_HealthPack;

	public static GameObject GameComponents_Field;
	public static GameObject GameComponents_Forest;
	public static GameObject GameComponents_Ocean;
	public static GameObject GameComponents_Desert;

	//Levels Prefabs

	public static GameObject Field_Normal;
	public static GameObject Field_Rain;
	public static GameObject Field_Snow;

	public static GameObject Forest_Normal;
	public static GameObject Forest_Rain;
	public static GameObject Forest_Snow;

	public static GameObject Ocean_Normal;
	public static GameObject Ocean_Rain;
	public static GameObject Ocean_Snow;

	public static GameObject Desert_Normal;
	public static GameObject Desert_Rain;

	//Jets Prefabs

    public static GameObject[] Jets;

    //SoundEffects
	public static AudioClip Snd_BtnClick;
	public static AudioClip Snd_Explosion;
	public static AudioClip Snd_GoThrough;

	//Lists for the Rings
    public static ArrayList FieldRingsList;
    public static ArrayList OceanRingsList;
    public static ArrayList ForestRingsList;
    public static ArrayList DesertRingsList;

    void Start()
    {

    }

	public void Awake() {

        // The lists must exist before LoadRings adds to them; they are recreated rather than
        // cleared, so every Awake replaces the shared statics with fresh empty lists.
        FieldRingsList = new ArrayList();
        OceanRingsList = new ArrayList();
        ForestRingsList = new ArrayList();
        DesertRingsList = new ArrayList();

		ParticlePrefabs ();
		LoadJets ();
		LoadPrefabs ();
		LoadRings ();
        LoadSoundEffects();
		LoadUtilities ();
	}
	
	void LoadUtilities () {
		// Weather variants per environment; Desert has Normal and Rain only, with no Snow field.
		string path = "Prefabs/Levels/";
		Field_Normal= LoadObject(path, "Field_Normal");
		Field_Rain= LoadObject(path, "Field_Rain");
		Field_Snow= LoadObject(path, "Field_Snow");
		
		Forest_Normal = LoadObject(path, "Forest_Normal");
		Forest_Rain = LoadObject(path, "Forest_Rain");
		Forest_Snow = LoadObject(path, "Forest_Snow");

		Ocean_Normal = LoadObject(path, "Ocean_Normal");
		Ocean_Rain = LoadObject(path, "Ocean_Rain");
		Ocean_Snow = LoadObject(path, "Ocean_Snow");
		
		Desert_Normal = LoadObject(path, "Desert_Normal");
		Desert_Rain = LoadObject(path, "Desert_Rain");

		path = "Prefabs/Utilities/";
		GameComponents_Field = LoadObject(path, "GameComponents_Field");
		GameComponents_Forest = LoadObject(path, "GameComponents_Forest");
		GameComponents_Ocean = LoadObject(path, "GameComponents_Ocean");
		GameComponents_Desert = LoadObject(path, "GameComponents_Desert");
	}

	void LoadJets(){
		string prefix = "Prefabs/Jets/";
		// Five slots, one per JetType value 0 to 4; each prefab must be named exactly as that enum
		// member's ToString under Prefabs/Jets/.
		Jets = new GameObject[5];
		
		for(int i=0;i<5;i++){
			string iName = ((JetType)i).ToString ();
			Jets[i] = (GameObject)Resources.Load(prefix + iName);
			GameResources.CheckObject (Jets[i], iName);
		}
	}

    /// <summary>
    /// Linear scan by exact, case-sensitive name. Only this Field lookup logs a warning on a miss;
    /// the Forest, Ocean and Desert versions return null silently.
    /// </summary>
    public static GameObject GetFieldRingByName(string name)
    {
        foreach (GameObject go in FieldRingsList)
        {
            if (go.name == name) return go;
        }
        Debug.LogWarning(name+" doesn't exist");
        return null;
    }

    public static GameObject GetForestRingByName(string name)
    {
        foreach (GameObject go in ForestRingsList)
        {
            if (go.name == name) return go;
        }
        return null;
    }

    public static GameObject GetOceanRingByName(string name)
    {
        foreach (GameObject go in OceanRingsList)
        {
            if (go.name == name) return go;
        }
        return null;
    }

    public static GameObject GetDesertRingByName(string name)
    {
        foreach (GameObject go in DesertRingsList)
        {
            if (go.name == name) return go;
        }
        return null;
    }

	void LoadRings(){
		string prefix = "Prefabs/LevelRings/Field/";
		// Twelve rings per environment, indices 0 to 11. Indices below 10 get a leading zero, so i
		// = 3 loads Field_03 and i = 11 loads Field_11.
		int size = 12;
		
		for(int i = 0; i < size; i++){
            GameObject go = null;
            if (i < 10)
            {
            go = (GameObject)Resources.Load (prefix + "Field_0" + i);
            }
            else
            {
                go = (GameObject)Resources.Load(prefix + "Field_" + i);
            }
            CheckObject(go, "Field_0"+i);
			// Added even when null, so each list holds exactly 12 entries and index i matches ring
			// number i.
			FieldRingsList.Add(go);
		}
		
		prefix = "Prefabs/LevelRings/Forest/";
		// Same naming scheme as the Field loop: Forest_00 to Forest_09, then Forest_10 and
		// Forest_11.
		for(int i = 0; i < size; i++){
            GameObject go = null;
            if (i < 10)
            {
                go = (GameObject)Resources.Load(prefix + "Forest_0" + i);
            }
            else
            {
                go = (GameObject)Resources.Load(prefix + "Forest_" + i);
            }
            CheckObject(go, "Forest_0" + i);
			ForestRingsList.Add(go);
		}	
		
		prefix= "Prefabs/LevelRings/Ocean/";
		// Same scheme again, for the Ocean rings.
		for(int i = 0; i < size; i++){
            GameObject go = null;
            if (i < 10)
            {
                go = (GameObject)Resources.Load(prefix + "Ocean_0" + i);
            }
            else
            {
                go = (GameObject)Resources.Load(prefix + "Ocean_" + i);
            }
            CheckObject(go, "Ocean_0" + i);
			OceanRingsList.Add(go);
		}
		
		prefix= "Prefabs/LevelRings/Desert/";
		// Same scheme again, for the Desert rings.
		for(int i = 0; i < size; i++){
            GameObject go = null;
            if (i < 10)
            {
                go = (GameObject)Resources.Load(prefix + "Desert_0" + i);
            }
            else
            {
                go = (GameObject)Resources.Load(prefix + "Desert_" + i);
            }
            CheckObject(go, "Desert_0" + i);
			DesertRingsList.Add(go);
		}
	}
	
	void ParticlePrefabs () {
		// No CheckObject here, so a missing effect leaves its field null without any message.
		Particle_bigExplosionEffect = (GameObject)Resources.Load ("Prefabs/ParticleEffects/BigExplosion");
		Particle_fountainEffect = (GameObject)Resources.Load ("Prefabs/ParticleEffects/Effect_Fountain");
		Particle_coinEffect = (GameObject)Resources.Load ("Prefabs/ParticleEffects/Effect_Coin");
		Particle_coinCollectionEffect = (GameObject)Resources.Load ("Prefabs/ParticleEffects/Effect_CoinCollection");
		Particle_explosionEffect = (GameObject)Resources.Load ("Prefabs/ParticleEffects/Explosion");
		Particle_SmallExplosion = (GameObject)Resources.Load ("Prefabs/ParticleEffects/Particle_SmallExplosion");
		Particle_GroundExplosion = (GameObject)Resources.Load ("Prefabs/ParticleEffects/Particle_GroundExplosion");
	}	

	void LoadPrefabs () {
		Prefab_Coin = (GameObject)Resources.Load ("Prefabs/Obstacles/Coin");
		Prefab_JetPack = (GameObject)Resources.Load ("Prefabs/Extras/Prefab_Jetpack");
		Prefab_HealthPack = (GameObject)Resources.Load ("Prefabs/Extras/Prefab_HealthPack");
	}	
	
	void LoadSoundEffects () {
		// Clips are also loaded without a check; a missing clip stays null silently.
		Snd_BtnClick = (AudioClip)Resources.Load ("SoundEffects/MenuSounds/ButtonClick");
        Snd_Explosion = (AudioClip)Resources.Load("SoundEffects/Explosion");
        Snd_GoThrough = (AudioClip)Resources.Load("SoundEffects/GoThrough");
	}
	
	void OnEnable(){
	}
	
	void OnDisable(){
	}
	
	/// <summary>
	/// Jets, ring lists and sound clips are not passed here; only the fields listed below are.
	/// </summary>
	void UnloadAllAssets () {
		UnloadObject(Particle_fountainEffect);
		UnloadObject(Particle_coinEffect);
		UnloadObject(Particle_coinCollectionEffect);
		UnloadObject(Particle_explosionEffect);
		UnloadObject(Particle_bigExplosionEffect);
		UnloadObject(Particle_SmallExplosion);
		UnloadObject(Particle_GroundExplosion);
		
		UnloadObject(Prefab_Coin);
		UnloadObject(Prefab_JetPack);
		UnloadObject(Prefab_HealthPack);
		
		UnloadObject(GameComponents_Field);
		UnloadObject(GameComponents_Forest);
		UnloadObject(GameComponents_Ocean);
		UnloadObject(GameComponents_Desert);
		
		UnloadObject(Field_Normal);
		UnloadObject(Field_Rain);
		UnloadObject(Field_Snow);
		
		UnloadObject(Forest_Normal);
		UnloadObject(Forest_Rain);
		UnloadObject(Forest_Snow);

		UnloadObject(Ocean_Normal);
		UnloadObject(Ocean_Rain);
		UnloadObject(Ocean_Snow);
		
		UnloadObject(Desert_Normal);
		UnloadObject(Desert_Rain);
	}
	
	/// <summary>
	/// Unity's implicit bool on Object treats both null and destroyed references as false, so a
	/// missing asset returns a plain null.
	/// </summary>
	public static GameObject LoadObject(string path, string name){
		GameObject go = (GameObject)Resources.Load (path+name);
		if (!go){
			print (name + " : Not Loaded");
			return null;
		}
		return go;
	}
	
	/// <summary>
	/// The same implicit bool test skips null or destroyed references, so fields that failed to
	/// load can be passed without a call to UnloadAsset.
	/// </summary>
	public static void UnloadObject(Object obj){
		if (obj){
			Resources.UnloadAsset(obj);
		}
	}
	
	/// <summary>
	/// Only reports; it never throws or replaces the object. Inside this method the bool parameter
	/// Debug hides the UnityEngine.Debug class, so Debug.Log cannot be called here and print is
	/// used.
	/// </summary>
	public static void CheckObject(GameObject obj, string Name, bool Debug=false){
		if (!obj){
			print (Name + " : Not Loaded");
		}
		else {
			if (Debug){
				print (Name +" : Loaded");
			}
		}
	}
}
