using UnityEngine;

/// <summary>
/// Unity GUI manager.
/// </summary>
public class UnityGUIManager : MonoBehaviour {

	public GUISkin thisMetalGUISkin;
	public Color guiColor;
	
	#region Singleton
	private static UnityGUIManager s_Instance = null;
	/// <summary>
	/// Found lazily on first access, or null with a log message when absent. UIManager adds this
	/// component at start.
	/// </summary>
	public static UnityGUIManager instance
	{
		get 
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(UnityGUIManager)) as UnityGUIManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an UnityGUIManager object. \n You have to have exactly one UnityGUIManager in the scene.");
			}	
			return s_Instance;
		} 
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	#endregion

	/// <summary>
	/// The transition time.
	/// </summary>
	public float transitionTime=1.0f;
	/// <summary>
	/// The target alpha.
	/// </summary>
	private float targetAlpha = 1.0f;
	/// <summary>
	/// The cur alpha.
	/// </summary>
	private float curAlpha = 0f;
	/// <summary>
	/// The fading out.
	/// </summary>
	bool fadingOut = false;

	// Use this for initialization
	void Start () {
		// The GUI starts fully transparent, with alpha 0.
		guiColor = new Color(1,1,1,0);
	}


	void OnGUI() {
	}

	/// <summary>
	/// Sets the GUI fade to.
	/// </summary>
	/// <param name="type">Type.</param>
	public void SetGUIFadeTo(EFadeType type)
	{
		// Any type other than Out fades in to full opacity.
		if (type == EFadeType.Out)
		{
			targetAlpha = 0;
			fadingOut = true;
		}
		else
		{
			targetAlpha = 1;
			fadingOut = false;
		}
	}
	

}
