/*
 * Holds one localised string entry, filling its ID and language texts from a decoded JSON object.
 */
using UnityEngine;
using System.Collections;

public class LanguageText 
{
	public string ID;
	public string English;
	public string Myanmar;
	public string Chinese;
	
	public void SetData(Hashtable data)
	{
		ID = PR_Utility.ParseString(data, "ID");
		English = PR_Utility.ParseString(data, "English");
		Myanmar = PR_Utility.ParseString(data, "Myanmar");
	}
}
