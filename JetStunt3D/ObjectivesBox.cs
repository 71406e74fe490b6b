/*
 * Slides this panel horizontally between an on-screen position (x 0.2) and an off-screen one (x
 * -0.3) at the same height.
 */
using UnityEngine;

public class ObjectivesBox : MonoBehaviour {
	
	public tk2dTextMesh txtObjectives;

	Vector3 curPos;
	Vector3 tarPos;
	
	/// <summary>
	/// Set before the tween starts, so it shows where the panel is heading, not where it is now.
	/// </summary>
	public bool bShow
	{
		get;
		set;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	void UpdateText()
	{
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	public void Show()
	{
		bShow = true;
		
		TweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.2f, 0.86f, -1f), LeanTweenType.easeOutQuart, GlobalVariables.transitionTime, 0, true);
		
	}
	
	public void Hide()
	{
		bShow = false;
		TweenUtility.MoveObjectTo(this.gameObject, new Vector3(-0.3f, 0.86f, -1f), LeanTweenType.easeOutQuart, GlobalVariables.transitionTime, 0, true);
	}
}
