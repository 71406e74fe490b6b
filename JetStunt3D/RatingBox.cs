/*
 * Popup that asks the player to rate the game. Create instantiates it, and Start shrinks it to 1%,
 * wires Rate and Later to this object and scales it in. Rate opens the store link from
 * Config_Links and sets PlayerProfile.Rating, while Later and Escape just close the popup. Show
 * and Hide set and clear GlobalVariables.bShowingPopupBox.
 */
using UnityEngine;

public class RatingBox : MonoBehaviour {
	
	public QuadButton btnRate;
	public QuadButton btnLater;

	GameObject receiver;
	
	public static GameObject Create()
	{
		Debug.Log("Creating Rating box");
		
		//create Object prefab 
		return (GameObject) Instantiate(MenuResources.RatingBox);
		
	}
	
	void Start () {
	
		// Starts at 1% scale so Show's elastic tween grows the popup to full size.
		transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		btnRate.SetListenerObject(this.gameObject);
		btnLater.SetListenerObject(this.gameObject);
		btnRate.AddEventListener("OnRatingBoxOKClicked");
		btnLater.AddEventListener("OnRatingBoxLaterClicked");

		Show();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			Hide();
		}
	}

	public void Show()
	{
		GlobalVariables.bShowingPopupBox = true;
		
		float scaleVal = 1f;
		TweenUtility.ScaleObjectTo(this.gameObject, new Vector3(scaleVal, scaleVal, scaleVal), LeanTweenType.easeOutElastic, GlobalVariables.transitionTime, 0);

	}
	
	public void Hide()
	{
		GlobalVariables.bShowingPopupBox = false;
		
		TweenUtility.ScaleObjectTo(this.gameObject, Vector3.zero, LeanTweenType.linear, GlobalVariables.transitionTime * 0.5f, 0);

		Destroy(this.gameObject);
	}

	void OnRatingBoxOKClicked()
	{
		Application.OpenURL(Config_Links.GetStoreLink());
		PlayerProfile.Rating = true;
		Hide();
	}

	void OnRatingBoxLaterClicked()
	{
		Hide();
	}

}
