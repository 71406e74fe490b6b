/*
 * Loads localised strings from eight JSON text assets into one map keyed by ID and returns the
 * text for the current language. Awake builds the map, so lookups work only after it has run. Each
 * asset is a JSON array of objects that LanguageText reads, and a missing asset is skipped with a
 * warning. Lookups that fail return "Error".
 */
using UnityEngine;
using System.Collections;

public class Localisation : MonoBehaviour 
{
	private static Localisation s_Instance = null;
	public static Localisation instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof(Localisation) ) as Localisation;
				if( s_Instance == null )
				{
					Debug.Log( "Could not locate an Localisation object. \n You have to have exactly one Localisation in the scene." );
				}
			}
			
			return s_Instance;
		}
	}
	
	private void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	public TextAsset LanguageConfig_Achievements;
	public TextAsset LanguageConfig_Facebook;
	public TextAsset LanguageConfig_ItemsInfo;
	public TextAsset LanguageConfig_MiscA;
	public TextAsset LanguageConfig_MiscB;
	public TextAsset LanguageConfig_Objectives;
	public TextAsset LanguageConfig_Store;
	public TextAsset LanguageConfig_Tips;
	
	public ELanguage Language{get{return curLanguage;}set{curLanguage = value;}}
	
	protected Hashtable stringIDMap;
	protected ELanguage curLanguage;
	
	// Use this for initialization
	void Awake() 
	{
		Debug.Log("Initialising Localisations.");
		stringIDMap = new Hashtable();
		SetupLanguages();
		Debug.Log("Initialised Localisations.");	
	}

	public string GetText(string textID)
	{
		return GetLocalisedText(textID.ToString());
	}
	
	public void SetupLanguages()
	{
		// Clearing first lets a second call rebuild the map without duplicate-key errors.
		stringIDMap.Clear();
		SetupLanguage(LanguageConfig_Achievements);
		SetupLanguage(LanguageConfig_Facebook);
		SetupLanguage(LanguageConfig_ItemsInfo);
		SetupLanguage(LanguageConfig_MiscA);
		SetupLanguage(LanguageConfig_MiscB);
		SetupLanguage(LanguageConfig_Objectives);
		SetupLanguage(LanguageConfig_Store);
		SetupLanguage(LanguageConfig_Tips);
	}

	private void SetupLanguage(TextAsset type)
	{
		if(type == null)
		{
			Debug.LogWarning("TextAsset Doesn't exist");
			return;
		}

		ArrayList arr = new ArrayList();
		// The text must decode to an array of objects, or the casts throw.
		arr = (ArrayList)MiniJSON.jsonDecode(type.text);
		foreach(Hashtable ht in arr)
		{
			LanguageText data = new LanguageText();
			data.SetData(ht);
			// IDs must be unique across all eight assets, since Hashtable.Add throws on a repeated
			// key.
			stringIDMap.Add(data.ID, data);
		}

	}

	private string GetLocalisedText(string key)
	{
		LanguageText langText = null;
		string data = "Error";

		if(stringIDMap == null)
		{
			Debug.LogWarning("StringID Map is null");
			return data;
		}

		// Unknown keys and keys mapped to null both log a warning and return "Error".
		if(stringIDMap.ContainsKey(key))
		{
			langText = (LanguageText)stringIDMap[key];
		}
		else
		{
			Debug.LogWarning(string.Format("ID with {0} currently not existed in the list", key));
			return data;
		}

		if(langText == null)
		{
			Debug.LogWarning(string.Format("ID with {0} currently not existed in the list", key));
			return data;
		}
		
		// Only English and Myanmar are handled; any other language returns "Error".
		switch(Language)
		{
			case ELanguage.ELang_English :
				data = langText.English;
				break;
			case ELanguage.ELang_Myanmar :
				data = langText.Myanmar;
				break;
		}

		return data;
	}
}
