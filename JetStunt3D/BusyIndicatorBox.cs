/*
 * A busy overlay found lazily in the scene. Show turns on the top layer's renderer and collider
 * and the spinner's renderer, and Hide turns all three off. Update spins the spinner every frame,
 * shown or not.
 */
using UnityEngine;

public class BusyIndicatorBox : MonoBehaviour 
{
	private static BusyIndicatorBox s_Instance = null;
	public static BusyIndicatorBox instance
	{
        get 
		{
            if(s_Instance == null)
			{
                s_Instance = FindObjectOfType(typeof(BusyIndicatorBox)) as BusyIndicatorBox;
                if (s_Instance == null)
                    Debug.Log ("Could not locate an BusyIndicatorBox object. \n You have to have exactly one BusyIndicatorBox in the scene.");
            }
            return s_Instance;
        }
    }
	
	void OnApplicationQuit()
	{
		// Drops the cached reference so the next access searches the scene again.
		s_Instance = null;
	}
	
	// Use this for initialization
	void Start () 
	{
		Hide();
	}
	
	public Transform TopLayer;
	public Transform BusyIndicator;
	// Update is called once per frame
	void Update () 
	{
		// Turns the spinner 50 degrees per second about z, independent of frame rate.
		BusyIndicator.Rotate(new Vector3(0,0,-50 * Time.deltaTime));
	}
	
	public void Show()
	{
		TopLayer.renderer.enabled = true;
		TopLayer.collider.enabled = true;
		BusyIndicator.renderer.enabled = true;
	}
	
	public void Hide()
	{
		TopLayer.renderer.enabled = false;
		TopLayer.collider.enabled = false;
		BusyIndicator.renderer.enabled = false;
	}
}
