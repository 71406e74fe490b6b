/*
 * A scene singleton that parses a JSON array of jet records from a text asset in Awake into a
 * table keyed by jet name, and returns records by JetType. The instance getter finds the scene
 * object on first use and caches it until the application quits.
 */
using UnityEngine;
using System.Collections;

public class ConfigurationManager : MonoBehaviour
{
	private static ConfigurationManager s_Instance = null;
	public static ConfigurationManager instance {
		get {
			if (s_Instance == null) {
	  			s_Instance = FindObjectOfType (typeof(ConfigurationManager)) as ConfigurationManager;
				if (s_Instance == null)
					Debug.Log ("Could not locate an ConfigurationManager object. \n You have to have exactly one ConfigurationManager in the scene.");
			}
			return s_Instance;
		}
	}

   	void OnApplicationQuit ()
   	{
  	   s_Instance = null;
   	}

	public TextAsset JSON_JetProperties;
	public Hashtable jetProperties { get; set; }

	void Awake()
	{
		jetProperties = new Hashtable();
		LoadJetProperties();	
	}

	private void LoadJetProperties()
	{
		string m_JSON = JSON_JetProperties.text;
		if( m_JSON == null ) return;
		// The text must be a top-level JSON array of objects, each with name, description, life,
		// speed, brake and price.
		ArrayList l_JetsData = (ArrayList)MiniJSON.jsonDecode(m_JSON);
		
		if( l_JetsData.Count > 0 )
		{
			foreach( Hashtable jetData in l_JetsData )
			{
				JetProperties jProp = new JetProperties();
				
				jProp.name = (string)jetData["name"];
				jProp.description = (string)jetData["description"];
				// Numbers go through ToString and then int.Parse, so each must hold a whole-number
				// value.
				jProp.life = int.Parse(jetData["life"].ToString());
				jProp.speed = int.Parse(jetData["speed"].ToString());
				jProp.brake = int.Parse(jetData["brake"].ToString());
				jProp.price = int.Parse(jetData["price"].ToString());
				
				// Hashtable.Add throws if a name repeats.
				jetProperties.Add(jProp.name,jProp);
			
			}  			
	  
		}
	}

	public JetProperties GetJetProperties(JetType type)
	{
		// Keys are the enum member names, so a record's name must match the JetType exactly. An
		// unknown type gets a default JetProperties, not null.
		if( jetProperties.ContainsKey(type.ToString()) )
			return (JetProperties)jetProperties[type.ToString()];
		else
		{
			Debug.LogWarning("Jet properties for : " + type +" doesn't exist");
			return new JetProperties();
		}				
	}
}
