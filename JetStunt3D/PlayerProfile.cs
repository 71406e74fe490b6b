/*
 * Static store for the saved player profile on top of Unity PlayerPrefs and the PlayerPrefsX array
 * helpers. It holds coin, ring and play counters, time strings, settings and FB flags, and the
 * selected jet and camera view. It also keeps per-environment star and score arrays with the
 * current level, plus bool unlock arrays for environments, achievements and jets indexed by enum
 * value. Every Set helper writes and then calls PlayerPrefs.Save at once, and the single-value Get
 * helpers return 0, false or an empty string for a missing key. ClearSavedData wipes the store and
 * writes the default layout, including the fixed array lengths, that the array methods rely on.
 */
using UnityEngine;
using System;

public class PlayerProfile : MonoBehaviour {

	//----------------- Preference keys ------------------
	static string prefHideAds = "HideAds";
    /// <summary>
    /// These strings are the stored PlayerPrefs names, so renaming one leaves previously saved data
    /// under the old key.
    /// </summary>
    static string prefCoins = "Coins";
    static string prefCoinsCollected = "CoinsCollected";
    static string prefRingsPassed = "RingsPassed";
    static string prefPlays = "Plays";
    static string prefRewardsStartTime = "RewardsStartTime";
    static string prefCurDay = "CurDay";
    static string prefShowRewards = "ShowRewards";
    static string prefLifeStartTime = "LifeStartTime";
    static string prefFirstTimePlayed = "FirstTimePlayed";
    /// <summary>
    /// The three FB keys below begin with a space, which is part of the stored key.
    /// </summary>
    static string prefFBLoggedIn = " FBLoggedIn";
    static string prefFBLiked = " FBLiked";
    static string prefFBWallPost = " FBWallPost";
    static string prefFBInviteFriends = "FBInviteFriends"; 
    static string prefJets = "Jets";
    static string prefJetType = "JetType";  
    static string prefCurCameraView = "CurCameraView";

	public static string prefEnvironments = "Environments";	
	
	//------------- Field ------------------------------
	public static string prefLevelStarsField = "LevelStarsField";
	/// <summary>
	/// The public star and score keys can be handed to SetLevelStars, SetLevelScores and
	/// GetLevelScoresString, which take the key as a parameter.
	/// </summary>
	public static string prefLevelScoresField = "LevelScoresField";
	
	static string prefCurLevelField = "CurLevelField";

	//------------- Forest ------------------------------
	public static string prefLevelStarsForest = "LevelStarsForest";
	public static string prefLevelScoresForest = "LevelScoresForest";
	
	static string prefCurLevelForest = "CurLevelForest";


	//------------- Ocean ------------------------------
	public static string prefLevelStarsOcean = "LevelStarsOcean";
	public static string prefLevelScoresOcean = "LevelScoresOcean";

	static string prefCurLevelOcean = "CurLevelOcean";


	//------------- Desert ------------------------------
	public static string prefLevelStarsDesert = "LevelStarsDesert";
	public static string prefLevelScoresDesert = "LevelScoresDesert";

	static string prefCurLevelDesert = "CurLevelDesert";


	//------------- Achievement ------------------
	public static string prefAchievements = "Achievements";


	//--------------- properties ------------------
	static int numLevels = 30;
	/// <summary>
	/// Length of the achievement array ClearSavedData writes, so (int)AchievementType must stay
	/// below 50.
	/// </summary>
	static int numAchievements = 50;

	static string prefMuteMusic = "MuteMusic";
	static string prefMuteSFX = "MuteSFX";
	static string prefRating = "Rating";
	static string prefCanRate = "CanRate";

	public static int starsToUnlockForest = 24;
	public static int starsToUnlockOcean = 48;
	public static int starsToUnlockDesert = 72;

    #region Getters & Setters
	//---------------------------------
	public static bool HideAds
	{	
		// A bool property reads false until first set, because GetBoolValue returns false for a
		// missing key.
		get {	
			return GetBoolValue(prefHideAds);
		}
		
		set {
			SetBooleanValue(prefHideAds, value);
		}
	}
	
	//---------------------------------
	public static int Coins
	{	
		get {					
			// A missing key reads as 0, which lets ClearSavedData add to Coins right after
			// DeleteAll.
			return GetIntValue(prefCoins);
		}
		
		set {
			SetIntValue(prefCoins, value);
		}
	}

    //---------------------------------
	public static int CoinsCollected
	{	
		get {					
			return GetIntValue(prefCoinsCollected);
		}
		
		set {
			SetIntValue(prefCoinsCollected, value);
		}
	}
    
    //---------------------------------
	public static int RingsPassed
	{	
		get {					
			return GetIntValue(prefRingsPassed);
		}
		
		set {
			SetIntValue(prefRingsPassed, value);
		}
	}
    
    //---------------------------------
	public static int Plays
	{	
		get {					
			return GetIntValue(prefPlays);
		}
		
		set {
			SetIntValue(prefPlays, value);
		}
	}
	
	//---------------------------------
	public static string RewardsStartTime
	{	
		get {					
			// Time values are kept as strings, and an unset one reads as an empty string.
			return GetStringValue(prefRewardsStartTime);
		}
		
		set {
			SetStringValue(prefRewardsStartTime, value);
		}
	}

    //---------------------------------
	public static bool ShowRewards
	{	
		get {					
			return GetBoolValue(prefShowRewards);
		}
		
		set {
			SetBooleanValue(prefShowRewards, value);
		}
	}
	
	//---------------------------------
	public static int CurDay
	{	
		get {					
			return GetIntValue(prefCurDay);
		}
		
		set {
			SetIntValue(prefCurDay, value);
		}
	}

	//---------------------------------
	public static string LifeStartTime
	{	
		get {					
			return GetStringValue(prefLifeStartTime);
		}
		
		set {
			SetStringValue(prefLifeStartTime, value);
		}
	}
	
	//---------------------------------
	public static bool FirstTimePlayed
	{
		
		get {
			return GetBoolValue(prefFirstTimePlayed);
		}
		
		
		set {
			SetBooleanValue(prefFirstTimePlayed, value);
		}
	}
	

    	
	//-----------------------------
	public static void UnlockEnvironment(EnvironmentType type) 
	{
		print("Environment unlocked : " + type);

		// Read-modify-write of the whole array, with the slot taken from the enum's numeric value.
		// The stored array must therefore be longer than that value, and ClearSavedData stores 20
		// slots.
		bool[] array = PlayerPrefsX.GetBoolArray(prefEnvironments);

		array[(int)type] = true;
		
		SetBoolArrayValue(prefEnvironments, array);
	}
	

	//---------------------------------
	public static bool IsEnvironmentUnlocked(EnvironmentType type)
	{
		// Returns false when the array was never stored, and no array is created.
		return GetBoolArrayIndex(prefEnvironments, (int)type);
	}
    	
    
	//---------- Field Stars Getter/Setter --------------
	public static int[] LevelStarsField
	{
		get {		
			// Each star and score property below reads the whole saved array, and setting it
			// replaces the whole array.
			return GetLevelStarsArrayField();
		}
		
		set {
			SetIntArrayValue(prefLevelStarsField, value);
		}
	}
	
	//--------- Scores Getter/Setter ---------------
	public static int[] LevelScoresField
	{			
		get {		
			return GetLevelScoresArrayField();
		}
		
		set {
			SetIntArrayValue(prefLevelScoresField, value);
		}
	}
	
	//---------------------------------
	public static int CurLevelField
	{
		get {		
			// ClearSavedData starts this at 0 and the other three environments at -1, which
			// AchievementItem clamps to 0 for display.
			return GetIntValue(prefCurLevelField);
		}
		
		set {

			SetIntValue(prefCurLevelField, value);
		}
	}
	
	//-----------------------------
	public static int[] GetLevelStarsArrayField() 
	{
		// These array readers go straight to PlayerPrefsX, without the HasKey guard used by
		// GetIntArrayIndex.
		return PlayerPrefsX.GetIntArray(prefLevelStarsField);
	}
	
	//-----------------------------
	public static int[] GetLevelScoresArrayField() 
	{
		return PlayerPrefsX.GetIntArray(prefLevelScoresField);
	}
    
	//---------- Getter/Setter --------------
	public static int[] LevelStarsForest
	{
		get {		
			return GetLevelStarsArrayForest();
		}
		
		set {
			SetIntArrayValue(prefLevelStarsForest, value);
		}
	}
	
	//--------- Getter/Setter ---------------
	public static int[] LevelScoresForest
	{			
		get {					
			return GetLevelScoresArrayForest();
		}
		
		set {
			SetIntArrayValue(prefLevelScoresForest, value);
		}
	}
	
	//---------------------------------
	public static int CurLevelForest
	{
		get {		
			return GetIntValue(prefCurLevelForest);
		}
		
		set {
			SetIntValue(prefCurLevelForest, value);
		}
	}
	
	//-----------------------------
	public static int[] GetLevelStarsArrayForest() 
	{
		return PlayerPrefsX.GetIntArray(prefLevelStarsForest);
	}
	
	//-----------------------------
	public static int[] GetLevelScoresArrayForest() 
	{
		return PlayerPrefsX.GetIntArray(prefLevelScoresForest);
	}
	


	//---------- Getter/Setter --------------
	public static int[] LevelStarsOcean
	{
		get {		
			return GetLevelStarsArrayOcean();
		}
		
		set {
			SetIntArrayValue(prefLevelStarsOcean, value);
		}
	}
	
	//--------- Getter/Setter ---------------
	public static int[] LevelScoresOcean
	{			
		get {		
			return GetLevelScoresArrayOcean();
		}
		
		set {
			SetIntArrayValue(prefLevelScoresOcean, value);
		}
	}

	//---------------------------------
	public static int CurLevelOcean
	{
		get {		
			return GetIntValue(prefCurLevelOcean);
		}
		
		set {

			SetIntValue(prefCurLevelOcean, value);
		}
	}


	
	//-----------------------------
	public static int[] GetLevelStarsArrayOcean() 
	{
		return PlayerPrefsX.GetIntArray(prefLevelStarsOcean);
	}
	
	//-----------------------------
	public static int[] GetLevelScoresArrayOcean() 
	{
		return PlayerPrefsX.GetIntArray(prefLevelScoresOcean);
	}
    
	
	//---------- Getter/Setter --------------
	public static int[] LevelStarsDesert
	{
		get {		
			return GetLevelStarsArrayDesert();
		}
		
		set {
			SetIntArrayValue(prefLevelStarsDesert, value);
		}
	}
	
	//--------- Getter/Setter ---------------
	public static int[] LevelScoresDesert
	{			
		get {		
			return GetLevelScoresArrayDesert();
		}
		
		set {
			SetIntArrayValue(prefLevelScoresDesert, value);
		}
	}
	
	//---------------------------------
	public static int CurLevelDesert
	{
		get {		
			return GetIntValue(prefCurLevelDesert);
		}
		
		set {
			SetIntValue(prefCurLevelDesert, value);
		}
	}
	
	//-----------------------------
	public static int[] GetLevelStarsArrayDesert() 
	{
		return PlayerPrefsX.GetIntArray(prefLevelStarsDesert);
	}
	
	//-----------------------------
	public static int[] GetLevelScoresArrayDesert() 
	{
		return PlayerPrefsX.GetIntArray(prefLevelScoresDesert);
	}
    	
	//----------------------- facebook login -------------------------
	public static bool FBLoggedIn
	{
		get {		
			return GetBoolValue(prefFBLoggedIn);
		}
		
		set {
			SetBooleanValue(prefFBLoggedIn, value);
		}
	}

	//----------------------- facebook like -------------------------
	public static bool FBLiked
	{
		get {		
			return GetBoolValue(prefFBLiked);
		}
		
		set {
			SetBooleanValue(prefFBLiked, value);
		}
	}

	//----------------------- facebook wallpost -------------------------
	public static bool FBWallPost
	{
		get {		
			return GetBoolValue(prefFBWallPost);
		}
		
		set {
			SetBooleanValue(prefFBWallPost, value);
		}
	}
	
	//------------------------ facebook invite friends ------------------------
	public static bool FBInviteFriends
	{
		get {		
			return GetBoolValue(prefFBInviteFriends);
		}
		
		set {
			SetBooleanValue(prefFBInviteFriends, value);
		}
	}
    
	//------------------------
	public static bool MuteMusic
	{
		get {
			return GetBoolValue(prefMuteMusic);
		}
		
		set {
			SetBooleanValue(prefMuteMusic, value);
		}
	}

	//-------------------------
	public static bool MuteSFX
	{
		get {
			return GetBoolValue(prefMuteSFX);
		}
		
		set {
			SetBooleanValue(prefMuteSFX, value);
		}
	}

	//----------------------------
	public static bool CanRate
	{
		get {
			return GetBoolValue(prefCanRate);
		}
		
		set {
			SetBooleanValue(prefCanRate, value);
		}
	}

	//------------------------
	public static bool Rating
	{
		get {
			return GetBoolValue(prefRating);
		}
		
		set {
			SetBooleanValue(prefRating, value);
		}
	}
	#endregion
	
	//---------- Functions -----------	

	#region Level functions
	//-------------------------------
	public static int GetTotalStars()
	{
		// Adds every stored star value across all four environments, e.g. ten Field levels at 3
		// stars and nothing else gives 30.
		return TotalStarsField() + TotalStarsForest() + TotalStarsOcean() + TotalStarsDesert();
	}

	//-------------------------------
	public static int TotalStarsField()
	{
		// Sums the whole stored array, so slots for unplayed levels add nothing because
		// ClearSavedData zeroes them. The other three totals below work the same way on their own
		// arrays.
		int total = 0;
		
		int[] stars = GetLevelStarsArrayField();
		
		foreach (int star in stars)
		{
			total += star;
		}

		return total;
	}
	
	//------------------------------
	public static int TotalStarsForest()
	{
		int total = 0;
		
		int[] stars = GetLevelStarsArrayForest();
		
		foreach (int star in stars)
		{
			total += star;
		}

		return total;
	}
	
	//-------------------------
	public static int TotalStarsOcean()
	{
		int total = 0;
		
		int[] stars = GetLevelStarsArrayOcean();
		
		foreach (int star in stars)
		{
			total += star;
		}

		return total;
	}

	//-------------------------
	public static int TotalStarsDesert()
	{
		int total = 0;
		
		int[] stars = GetLevelStarsArrayDesert();
		
		foreach (int star in stars)
		{
			total += star;
		}

		return total;
	}

	#endregion

	#region Achievement functions
	//-------------------------------
	public static void UnlockAchievement(AchievementType type)
	{
		print("Achievement unlocked : " + type);

		// Same read-modify-write as UnlockEnvironment, where the slot (int)type must be below the
		// 50 slots ClearSavedData stores.
		bool[] array = PlayerPrefsX.GetBoolArray(prefAchievements);

		array[(int)type] = true;
		
		SetBoolArrayValue(prefAchievements, array);
	}
	
	//-------------------------------
	public static bool IsAchievementUnlocked(AchievementType type)
	{
		// Reads one slot, giving false when no achievements array has been stored yet.
		return GetBoolArrayIndex (prefAchievements, (int)type);
	}
	
	#endregion

	#region Jet functions
	//-----------------------
	public static void UnlockJet(JetType type)
	{             
		// The slot is (int)type in the 20-slot array ClearSavedData stores, and unlocking twice
		// just rewrites true.
		bool[] array = PlayerPrefsX.GetBoolArray(prefJets);

		array[(int)type] = true;
		
		SetBoolArrayValue(prefJets, array);
	}

	//-----------------------
	public static bool IsJetUnlocked(JetType type)
	{
		// Same lookup as IsAchievementUnlocked, made on the jets array.
		return GetBoolArrayIndex (prefJets, (int)type);
	}
			
	//-------------------------------------------------
	public static JetType JetType
	{
		get {
            // The jet is stored by enum name. Enum.Parse throws on the empty string returned for a
            // missing key, so ClearSavedData or a prior set must have run first.
            return (JetType)Enum.Parse(typeof(JetType), GetStringValue(prefJetType));
		}
		
		set {
			// value.ToString() stores the member name, which the getter parses back.
			SetStringValue(prefJetType, value.ToString());
		}
	}
	#endregion

	#region CameraView functions
	//-------------------------------------------------
	public static int CurCameraView
	{
		get {
			// Stored as a plain int, and reads 0 until set.
			return GetIntValue(prefCurCameraView);
		}
		
		set {
			SetIntValue(prefCurCameraView, value);
		}
	}
		
	#endregion
	
	//-------------------- Field's Level functions ------------------
	//-------------------------
	public static int GetLevelStarsField(int index)
	{
		// The per-environment getters and setters below differ only in the key they pass to the
		// shared helpers.
		return GetIntArrayIndex(prefLevelStarsField, index);
	}
	
	//------------------------
	public static int GetLevelScoresField(int index)
	{
		// For a missing key, GetIntArrayIndex stores a 100-slot zero array and returns 0.
		return GetIntArrayIndex(prefLevelScoresField, index);
	}

	//------------------------
	public static string GetLevelScoresFieldString()
	{	
		// Returns the scores comma-joined, e.g. "120,0,45".
		return GetLevelScoresString(prefLevelScoresField);
	}
	
	//-------------------------
	public static void SetLevelStarsField(int index, int numStars)
	{
		// The setters rewrite the whole array to change one slot, as SetLevelStars shows.
		SetLevelStars(index, numStars, prefLevelStarsField);
	}
	
	//------------------------
	public static void SetLevelScoresField(int index, int score)
	{
		SetLevelScores(index, score, prefLevelScoresField);
	}



	//--------------- Forest's Level functions ------------------
	//-------------------------
	public static int GetLevelStarsForest(int index)
	{
		return GetIntArrayIndex(prefLevelStarsForest, index);
	}
	
	//------------------------
	public static int GetLevelScoresForest(int index)
	{
		return GetIntArrayIndex(prefLevelScoresForest, index);
	}

	//------------------------
	public static string GetLevelScoresForestString()
	{	
		return GetLevelScoresString(prefLevelScoresForest);
	}
	
	//-------------------------
	public static void SetLevelStarsForest(int index, int numStars)
	{
		SetLevelStars(index, numStars, prefLevelStarsForest);
	}
	
	//------------------------
	public static void SetLevelScoresForest(int index, int score)
	{
		SetLevelScores(index, score, prefLevelScoresForest);
	}



	//------------------ Ocean's Level functions ------------------
	//-------------------------
	public static int GetLevelStarsOcean(int index)
	{
		return GetIntArrayIndex(prefLevelStarsOcean, index);
	}
	
	//------------------------
	public static int GetLevelScoresOcean(int index)
	{
		return GetIntArrayIndex(prefLevelScoresOcean, index);
	}

	//------------------------
	public static string GetLevelScoresOceanString()
	{	
		return GetLevelScoresString(prefLevelScoresOcean);
	}
	
	//-------------------------
	public static void SetLevelStarsOcean(int index, int numStars)
	{
		SetLevelStars(index, numStars, prefLevelStarsOcean);
	}
	
	//------------------------
	public static void SetLevelScoresOcean(int index, int score)
	{
		SetLevelScores(index, score, prefLevelScoresOcean);
	}
		
	
	//-------------- Desert's Level functions ------------------
	//-------------------------
	public static int GetLevelStarsDesert(int index)
	{
		return GetIntArrayIndex(prefLevelStarsDesert, index);
	}
	
	//------------------------
	public static int GetLevelScoresDesert(int index)
	{
		return GetIntArrayIndex(prefLevelScoresDesert, index);
	}

	//------------------------
	public static string GetLevelScoresDesertString()
	{	
		return GetLevelScoresString(prefLevelScoresDesert);
	}
	
	//-------------------------
	public static void SetLevelStarsDesert(int index, int numStars)
	{
		SetLevelStars(index, numStars, prefLevelStarsDesert);
	}
	
	//------------------------
	public static void SetLevelScoresDesert(int index, int score)
	{
		SetLevelScores (index, score, prefLevelScoresDesert);
	}
		
	#region Common Level functions 
	//-------------------------
	public static void SetLevelStars(int index, int numStars, string prefName)
	{
		// Reads the whole array, changes one slot and writes it all back. The index must lie
		// within the stored length, which is 30 after ClearSavedData.
		int[] stars = PlayerPrefsX.GetIntArray(prefName);
		stars[index] = numStars;
		SetIntArrayValue(prefName, stars);
	}
	
	//------------------------
	public static void SetLevelScores(int index, int score, string prefName)
	{
		// Works like SetLevelStars, and a lower score overwrites a higher one because no
		// comparison is made here.
		int[] scores = PlayerPrefsX.GetIntArray(prefName);
		scores[index] = score;	 		
		SetIntArrayValue(prefName, scores);
	}

	//------------------------
	public static string GetLevelScoresString(string prefName)
	{
		// Builds the comma-separated list with no spaces, e.g. [120, 0, 45] gives "120,0,45", and
		// an empty array gives an empty string.
		string result = string.Empty;
		
		int[] scores = PlayerPrefsX.GetIntArray(prefName);

		for (int i = 0; i < scores.Length; i++)
		{
			if (i == 0)
			{
				result += scores[i].ToString();
			}
			else
			{
				result += "," + scores[i].ToString();
			}
		}
		
		return result;
	}
	#endregion


	//---------------------
	public static void ClearSavedData()
	{
		// Everything is deleted first and the defaults are written after. Because each setter
		// saves, the store is persisted after every step.
		PlayerPrefs.DeleteAll();


		// Stored with DateTime.ToString, so the format follows the current culture.
		LifeStartTime = DateTime.UtcNow.ToString();
				
		// Only Field starts at level 0, and the other three start at -1.
		CurLevelField = 0;
		CurLevelForest = -1;
		CurLevelOcean = -1;
		CurLevelDesert = -1;

        // RingsPassed and CoinsCollected feed the progress AchievementItem shows, while Plays is
        // left unset and reads 0 anyway.
        RingsPassed = 0;
        CoinsCollected = 0;
		//--------------------------------					
		int[] array = new int[numLevels];
		// One zeroed array of numLevels (30) slots is written under all eight star and score keys,
		// so level indices run from 0 to 29.
		SetIntArrayValue(prefLevelStarsField, array);
		SetIntArrayValue(prefLevelScoresField, array);

		SetIntArrayValue(prefLevelStarsForest, array);
		SetIntArrayValue(prefLevelScoresForest, array);

		SetIntArrayValue(prefLevelStarsOcean, array);
		SetIntArrayValue(prefLevelScoresOcean, array);

		SetIntArrayValue(prefLevelStarsDesert, array);
		SetIntArrayValue(prefLevelScoresDesert, array);
		//--------------------------------	
		bool[] jetArray = new bool[20];
		// Twenty false slots serve as the initial jets and environments arrays, which caps both
		// enum index ranges at 19.
		SetBoolArrayValue(prefJets, jetArray);
		SetBoolArrayValue(prefEnvironments, jetArray);

		SetBoolArrayValue(prefAchievements, new bool[numAchievements]);
	
        ShowRewards = true;
        CanRate = true;

        // Selects and unlocks Jet_Jeppy and then unlocks Field, so a fresh profile always has one
        // usable jet and environment.
        JetType = JetType.Jet_Jeppy;
        UnlockJet(JetType.Jet_Jeppy);

        UnlockEnvironment(EnvironmentType.Field);

        // Coins was wiped, so a paid build starts at 0 + 3000 = 3000.
        if (GlobalVariables.bPaid)
        {
            Coins += 3000;
        }
	}

    #region Set value functions
    //------------------------------------------
	public static void SetStringValue(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		// Saving on every write keeps each value on disk as soon as it is set, at the cost of one
		// disk write per call.
		PlayerPrefs.Save();
	}
	
	//------------------------
	public static void SetIntArrayValue(string key, int[] values)
	{
		PlayerPrefsX.SetIntArray(key, values);	
		PlayerPrefs.Save();
	}

	//------------------------
	public static void SetBoolArrayValue(string key, bool[] values)
	{
		PlayerPrefsX.SetBoolArray(key, values);		
		PlayerPrefs.Save();
	}
	
	//------------------------
	public static void SetIntValue(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	//-------------------------
	public static void SetFloatValue(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.Save();
	}
	
	//-----------------------
	public static void SetBooleanValue(string key, bool value)
	{	
		// Booleans are stored as int 1 for true and 0 for false.
		if (PlayerPrefs.HasKey(key))
		{
			if (value)
				PlayerPrefs.SetInt(key, 1);
			else
				PlayerPrefs.SetInt(key, 0);
		}
		else
		{
			if (value)
				PlayerPrefs.SetInt(key, 1);
			else
				PlayerPrefs.SetInt(key, 0);
		}
			
		PlayerPrefs.Save();
    }
    #endregion
	
	#region Get Value functions
	//---------------------------
	public static string GetStringValue(string key)
	{	
		// A missing key gives an empty string, never null.
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key);
		}
		
		return string.Empty;
	}
	
	//-----------------------
	public static float GetFloatValue(string key)
	{	
		if (PlayerPrefs.HasKey(key))
		{				
			return PlayerPrefs.GetFloat(key);
		}
		
		return 0;
	}
	
	//--------------------------
	public static int GetIntArrayIndex(string key, int index)
	{
		// Unlike the other getters, a missing key makes this store a 100-slot zero array under
		// that key, log a warning and return 0. Later reads then find that array.
		if (PlayerPrefs.HasKey(key))
		{	
			return PlayerPrefsX.GetIntArray(key)[index];
		}
		
		int[] array = new int[100];
		SetIntArrayValue (key, array);	
		Debug.LogWarning("Integer array not existed and creating one now");
		return 0;
	}

	//---------------------------
	public static bool GetBoolArrayIndex(string key, int index)
	{
		if (PlayerPrefs.HasKey(key))
		{	
			// A missing key returns false and, unlike GetIntArrayIndex, stores nothing.
			return PlayerPrefsX.GetBoolArray(key)[index];
		}
		
		return false;
	}
	
	//---------------------------
	public static int GetIntValue(string key)
	{	
		// Used by every int property, and gives 0 for a missing key.
		if (PlayerPrefs.HasKey(key))
		{				
			return PlayerPrefs.GetInt(key);
		}
		
		return 0;
	}

	//----------------------------
	public static bool GetBoolValue(string key)
	{	
		// Only the presence check is done here, and decoding of the stored value is left to
		// PlayerPrefsX.GetBool.
		if (PlayerPrefs.HasKey(key))
		{				
			return PlayerPrefsX.GetBool(key);
		}
		
		return false;
	}
	#endregion
}
