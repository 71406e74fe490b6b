namespace NorlaNo
{
	/// <summary>
	/// HTTP verbs of the PR connector and the Facebook graph requests.
	/// </summary>
	public enum PR_HttpType { GET, POST, DELETE }

	/// <summary>
	/// PlayerPrefs keys of the SDK; the key is the member's name.
	/// </summary>
	public enum PR_Prefs { FacebookProfile }
}
