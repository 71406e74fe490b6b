using UnityEngine;


/// <summary>
/// UI manager of QUAD UI
/// Creates base objects, buttons, and text
/// </summary>
public class UIManager : MonoBehaviour {

	public  GUISkin guiSkin;					//a simple guiSkin
	
	#region Singleton
	private static UIManager s_Instance = null;
	/// <summary>
	/// Found lazily on first access. Returns null, after logging, when no UIManager is in the
	/// scene.
	/// </summary>
	public static UIManager instance
	{
		get 
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(UIManager)) as UIManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an UIManager object. \n You have to have exactly one UIManager in the scene.");
			}	
			return s_Instance;
		} 
	}
	
	void OnApplicationQuit() 
	{
		// Clears the cached reference so a destroyed instance is not handed out after quit.
		s_Instance = null;
	}
	#endregion
	
	void Start()
	{
		// Puts the Unity GUI manager on this same object so UnityGUIManager.instance can find it.
		gameObject.AddComponent<UnityGUIManager>();
	}
	
	
	void OnGUI() {
	}
	
	
	/// <summary>
	/// base obj : simple base component that is used for base ui. like panel, etc..
	/// additional elements : additional elements inside this
	/// </summary>
	/// <returns>The base object.</returns>
	/// <param name="type">Type.</param>
	/// <param name="spriteObj">Sprite object.</param>
	/// <param name="startPos">Start position.</param>
	/// <param name="endPos">End position.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="transitionTime">Transition time.</param>
	/// <param name="delay">Delay.</param>
	public QuadBase CreateBaseObject(TransitionType type, GameObject spriteObj, Vector3 startPos, Vector3 endPos, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0.0f)
	{
		//world positions
		Vector3 world_spos = new Vector3();
		Vector3 world_epos = new Vector3();
		
		//start pos and end pos in screen space
		world_spos = Utility.ScreenToWorldPoint(startPos);
		// Both positions are given in screen space and converted to world space before use.
		world_epos = Utility.ScreenToWorldPoint(endPos);
		
		// Both branches slide from the start position to the end position.
		if (type == TransitionType.none)
		{
			//instantiate the base object
			GameObject ui_base = (GameObject)GameObject.Instantiate(spriteObj, world_spos, Quaternion.identity);
			
			//add the ui component, and initialize it
			QuadBase ui_comp = ui_base.AddComponent<QuadBase>();
			ui_comp.Initialise(null, type, world_spos, world_epos,string.Empty, easeType, transitionTime,delay);
			return ui_comp;
		}
		else
		{
			//instantiate the base object
			GameObject ui_base = (GameObject)GameObject.Instantiate(spriteObj, world_spos, Quaternion.identity);
			
			//add the ui component, and initialize it
			QuadBase ui_comp = ui_base.AddComponent<QuadBase>();
			ui_comp.Initialise(null, type, world_spos, world_epos, string.Empty, easeType, transitionTime,delay);
			return ui_comp;
		}
	}
	
	/// <summary>
	/// Button obj. related widgets : button,slider,etc
	/// additional elements : additional elements inside this
	/// </summary>
	/// <returns>The button object.</returns>
	/// <param name="receiver">Receiver.</param>
	/// <param name="type">Type.</param>
	/// <param name="btnObj">Button object.</param>
	/// <param name="startPos">Start position.</param>
	/// <param name="endPos">End position.</param>
	/// <param name="text">Text.</param>
	/// <param name="easeType">Ease type.</param>
	/// <param name="transitionTime">Transition time.</param>
	/// <param name="delay">Delay.</param>
	public QuadButton CreateButton(GameObject receiver, TransitionType type, GameObject btnObj, Vector3 startPos, Vector3 endPos, string text, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0.0f)
	{
		//world positions
		Vector3 world_spos = new Vector3();
		Vector3 world_epos = new Vector3();
		
		//start pos and end pos in screen space
		world_spos = Utility.ScreenToWorldPoint(startPos);
		world_epos = Utility.ScreenToWorldPoint(endPos);
		
		
		//instantiate the button object
		GameObject btn = (GameObject)GameObject.Instantiate(btnObj, world_spos, Quaternion.identity);
		
		//get the quadbutton component of this object
		QuadButton btn_comp = btn.GetComponent<QuadButton>();
		// A prefab without a QuadButton still works: one is added after a warning.
		if (btn_comp == null)
		{
			Debug.LogWarning("No QuadButton Component found in this button");
			btn_comp = btn.AddComponent<QuadButton>();
		}
		
		//initialize the ui component
		if (type == TransitionType.none)
			btn_comp.Initialise(receiver, type,world_spos, world_epos, text, easeType, transitionTime,delay);
		else
			btn_comp.Initialise(receiver, type,world_spos, world_epos, text, easeType, transitionTime,delay);
		
		
		//set listener to the receiver
		btn_comp.SetListenerObject(receiver);
		
		//return the ui comp
		return btn_comp;
	}


	/// <summary>
	/// Places a button at a single screen position and animates its scale from startScale to
	/// endScale instead of its position.
	/// </summary>
	public QuadButton CreateScaleButton(GameObject receiver, TransitionType type, GameObject btnObj, Vector3 pos, float startScale,float endScale, string text, LeanTweenType easeType, float transitionTime = 1.0f, float delay = 0.0f)
	{
		//world positions
		Vector3 world_spos = new Vector3();

		//position in screen space
		world_spos = Utility.ScreenToWorldPoint(pos);

		//instantiate the button object
		GameObject btn = (GameObject)GameObject.Instantiate(btnObj, world_spos, Quaternion.identity);
		
		//get the quadbutton component of this object
		QuadButton btn_comp = btn.GetComponent<QuadButton>();
		if (btn_comp == null)
		{
			Debug.LogWarning("No QuadButton Component found in this button");
			btn_comp = btn.AddComponent<QuadButton>();
		}

		//initialize the ui component
		btn_comp.Initialise(receiver, type,world_spos,startScale,endScale, text, easeType, transitionTime,delay);

		
		//set listener to the receiver
		btn_comp.SetListenerObject(receiver);

		//return the ui comp
		return btn_comp;
	}
}
