using UnityEngine;

/// <summary>
/// Touch info. Contains game object and touch position
/// </summary>
[AddComponentMenu("Quad UI/Quad UI (Main)")]
public class TouchInfo {

	//the game object that was hit by this touch
	public GameObject objGame;

	//touch position, need this for drag'n'drop and other use
	public Vector2 touchPos;

	//touch index
	public int touchIndex;
}
