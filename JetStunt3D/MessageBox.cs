/*
 * Builds a modal popup from the MenuResources.MessageBox prefab with a title, a description and
 * two buttons, and reports the user's choice to a receiver object through SendMessage. Create
 * instantiates the prefab and calls Initialise. Initialise fills the texts, wires the buttons to
 * this object's handlers and calls Show, which scales the box up from 1% with an elastic tween.
 * Show and Hide set and clear the shared popup flags in GlobalVariables. Each button handler, and
 * the Escape key, ends in Hide, which sends OnMessageBoxHide to the receiver and destroys the box.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
	public tk2dTextMesh txtTile;
	public tk2dTextMesh txtDescription;	
	public QuadButton btnOK;
	public QuadButton btnClose;

	/// <summary>
	/// Object told about clicks and hiding; when it is null, the handlers send nothing and go
	/// straight to Hide.
	/// </summary>
	GameObject receiver;
	
	// Update is called once per frame
	void Update ()
	{
		
		
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			Hide();
		}
	}

	public static GameObject Create(GameObject receiver, string title, string desc, MessageBoxType type = MessageBoxType.OK_CANCEL, float autoDestroyDelay = 2.0f)
	{
		Debug.Log("Creating Message box");
		
		//create Object prefab 
		GameObject _prefab = (GameObject) Instantiate(MenuResources.MessageBox);

		_prefab.GetComponent<MessageBox>().Initialise(receiver, title, desc, type, autoDestroyDelay);
		
		return _prefab;		
		
	}
	
	public void Initialise(GameObject receiver, string title, string desc, MessageBoxType type = MessageBoxType.OK_CANCEL, float autoDestroyDelay = 3.0f)
	{
		// Starts at 1% scale so that Show's tween to scale 1 grows the box into view.
		transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		this.receiver = receiver;
		
		txtTile.text = title;
		txtDescription.text = desc;
		
		// Commit applies the new strings to the text meshes; setting text alone does not redraw
		// them.
		txtTile.Commit();
		txtDescription.Commit();
		
		if(type == MessageBoxType.OK_CANCEL)
		{
			
		}
		else if(type == MessageBoxType.OK)
		{
			btnOK.Text = "OK";
		}
		// Both buttons deliver their events to this GameObject, so the handler names passed below
		// must match methods on this class.
		btnOK.SetListenerObject(gameObject);
		btnClose.SetListenerObject(gameObject);
		btnOK.AddEventListener("OnMessageBoxOKClicked");
		btnClose.AddEventListener("OnMessageBoxCloseClicked");
		
		Show();
	}

	public void SetOKText(string text)
	{
		btnOK.Text = text;
	}

	public void SetCancelText(string text)
	{
	}

	public void Show()
	{
		GlobalVariables.bShowingPopupBox = true;
		GlobalVariables.bShowingSecondaryPopupBox = true;
		
		float scaleVal = 1f;
		TweenUtility.ScaleObjectTo(this.gameObject, new Vector3(scaleVal, scaleVal, scaleVal), LeanTweenType.easeOutElastic, GlobalVariables.transitionTime, 0);

	}
	
	public void Hide()
	{
		if(receiver)
		{
			// DontRequireReceiver lets a receiver leave out any handler it doesn't need without an
			// error.
			receiver.SendMessage("OnMessageBoxHide", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}

		GlobalVariables.bShowingPopupBox = false;
		GlobalVariables.bShowingSecondaryPopupBox = false;
		
		Destroy(this.gameObject);

	}
	
	void OnMessageBoxOKClicked()
	{
		if(receiver)
		{
			receiver.SendMessage("OnMessageBoxOKClicked", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		
		Hide();
	}

	void OnMessageBoxCancelClicked()
	{
		if(receiver)
		{
			receiver.SendMessage("OnMessageBoxCancelClicked", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		
		Hide();
	}
	
	void OnMessageBoxCloseClicked()
	{
		if(receiver)
		{
			receiver.SendMessage("OnMessageBoxCloseClicked", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		
		Hide();
	}


}
