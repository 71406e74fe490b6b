/*
 * The base for popup boxes. Start runs the subclass's Initialise hook, shrinks the box, hooks up
 * the close button and scales the box in while setting GlobalVariables.bShowingPopupBox. Closing
 * with the button or Escape clears that flag, shrinks the box and destroys it.
 */
using UnityEngine;

public class HUDBox : MonoBehaviour 
{	
	public QuadButton btnClose;
	
	virtual protected void Initialise()
	{
		
	}
	// Use this for initialization
	void Start () 
	{	
		// Initialise runs before the shrink, so subclass setup here sees the box at full scale.
		Initialise();
		transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		btnClose.SetListenerObject(gameObject);
        btnClose.AddEventListener("OnClose");
		Show();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		   OnClose();
	}
	
	virtual protected void OnClose()
	{
		Hide();
	}
	
	protected void Show()
	{
		GlobalVariables.bShowingPopupBox = true;
		float scale = 1.0f;
		TweenUtility.ScaleObjectTo(gameObject, new Vector3(scale, scale, scale),
		                           LeanTweenType.easeOutElastic, 
		                           GlobalVariables.transitionTime, 0);
	}
	
	protected void Hide()
	{
		GlobalVariables.bShowingPopupBox = false;
		TweenUtility.ScaleObjectTo(gameObject, Vector3.zero, 
		                           LeanTweenType.easeOutQuart, 
		                           GlobalVariables.transitionTime * 0.5f , 0);
		// Destroys the box after the shrink, which takes half of transitionTime, has had time to
		// finish.
		Destroy(gameObject, GlobalVariables.transitionTime + 0.2f);
	}
}
