namespace RaldeVio { 
using UnityEngine;
using System.Collections;

/// <summary>
/// Base for request resources. Get and Post go through the scene's PelteRia_Connector, which must
/// exist before any call.
/// </summary>
public class PelteRia_Resource {	
	private int id;
	private string name = string.Empty;
	private string description = string.Empty;
	
    public PelteRia_Resource()
	{
	}
	
	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	
	public string Description
	{
		get { return description; }
		set { description = value; }
	}
	
	protected void Get(string baseUrl, Hashtable data, System.Func<WWW, int> callbackFunction = null)
	{
		PelteRia_Connector.Instance.HttpGet(baseUrl, data, callbackFunction);
	}
	
	protected void Post(string baseUrl, Hashtable data, System.Func<WWW, int> callbackFunction = null)
	{
		PelteRia_Connector.Instance.HttpPost(baseUrl, data, callbackFunction);
	}
}

}
