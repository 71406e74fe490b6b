using UnityEngine;

public class TutorialScreens : MonoBehaviour {
	
	public QuadButton btnLeft;
	public QuadButton btnRight;
	
	public Transform startPoint;
	public Transform Screens;
	
	Vector3 curPos;
	Vector3 tarPos;
	
	int curIndex;
	
	// Use this for initialization
	void Start () {
		
		btnLeft.AddEventListener (gameObject, "onLeft");
		btnRight.AddEventListener (gameObject, "onRight");
	}
	
	public void onLeft(){
		// Left raises the index and Right lowers it; both are clamped to the three pages 0..2.
		curIndex++;
		curIndex = Mathf.Clamp (curIndex, 0, 2);
	}
	
	public void onRight(){
		curIndex--;
		curIndex = Mathf.Clamp (curIndex, 0, 2);
	}
	// Update is called once per frame
	void Update () {
		// Pages are 1024 units apart, so page 2 targets startPoint minus 2048 on x.
		tarPos = startPoint.position - new Vector3(1024 * curIndex,0,0);
		// Lerp with 10 × unscaled deltaTime eases toward the target each frame and never quite
		// reaches it; unscaled, as the tutorials box pauses the game while it is open.
		Screens.position = Vector3.Lerp (Screens.position, tarPos, 10 * Time.unscaledDeltaTime);
	}
}
