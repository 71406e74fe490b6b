/*
 * Flashes a red warning text when the player nears the level's back, front or top limit objects.
 * FindLimits locates them 0.2 s after Start, and until then player is null and Update does
 * nothing. Each frame, Update picks the message and the showing flag from distances, then
 * UpdateAlpha pulses or fades the text's alpha.
 */
using UnityEngine;

public class WarningManager : MonoBehaviour
{	
	private float upSpeed = 2.0f;
	private float downSpeed = 1.0f;
	
	private bool bGoingUp = true;
	private bool bShowAltitudeText = true;
	
	private float curAlpha = 0.0f;
	private bool bWarningShowing = false;

	private float ElapsedTime;
	private float TimeLimit;
	
	private GameObject WarningText;
	
	private Transform BackLimit;
	private Transform FrontLimit;
	private Transform TopLimit;
	
	private GameObject player;
	
	// Use this for initialization
	void Start () 
	{
		TimeLimit = 2.0f;
		Invoke("FindLimits", 0.2f);
	}
	
	void FindLimits()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		
		WarningText = GameObject.Find("Txt_Warning");
		BackLimit = GameObject.Find("BackLimit").transform;
		FrontLimit = GameObject.Find("FrontLimit").transform;
		TopLimit = GameObject.Find("TopLimit").transform;
		
		// The text starts as fully transparent red.
		WarningText.renderer.material.color = new Color(1.0f, 0.0f, 0.0f, 0.0f);
	}
	
	public void StartWarning()
	{
		bWarningShowing = true;
	}
	
	public void StopWarning()
	{
		bWarningShowing = false;
	}
	
	public void ChangeText(string text)
	{
		WarningText.GetComponent<tk2dTextMesh>().text = text;
		WarningText.GetComponent<tk2dTextMesh>().Commit();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!player)
		{
			return;
		}
		
		if(bShowAltitudeText)
		{
			// The text is rewritten every frame, so text from ChangeText lasts only until the next
			// Update.
			WarningText.GetComponent<tk2dTextMesh>().text = "Warning!\nPull Down";
		}
		else
		{
			WarningText.GetComponent<tk2dTextMesh>().text = "Warning!\nTurn Back";
		}
		WarningText.GetComponent<tk2dTextMesh>().Commit();
		
		// Checks run in the order back, front, top, so a player near both a side and the top sees
		// "Turn Back". Being within 40 units counts as near.
		if(Mathf.Abs(player.transform.position.x - BackLimit.position.x) < 40.0f)
		{
			bWarningShowing = true;
			bShowAltitudeText = false;
		}
		else if(Mathf.Abs(player.transform.position.x - FrontLimit.position.x) < 40.0f)
		{
			bWarningShowing = true;
			bShowAltitudeText = false;
		}
		else if(Mathf.Abs(player.transform.position.y - TopLimit.position.y) < 40.0f)
		{
			bWarningShowing = true;
			bShowAltitudeText = true;
		}
		else
		{
			bWarningShowing = false;
			ElapsedTime = 0.0f;
		}
		
		UpdateAlpha();
	}
	
	void UpdateAlpha()
	{
		if(bWarningShowing)
		{
			if(bGoingUp)
			{
				// Alpha rises at 2 per second and falls at 1, so one pulse from 0 to 1 and back
				// takes 1.5 s.
				curAlpha += upSpeed * Time.deltaTime;
				if(curAlpha >= 1.0f)
				{
					curAlpha = 1.0f;
					bGoingUp = false;
				}
			}
			else
			{
				curAlpha -= downSpeed * Time.deltaTime;
				if(curAlpha <= 0.0f)
				{
					curAlpha = 0.0f;
					bGoingUp = true;
				}
			}
		}
		else
		{
			// When hidden, the text fades out at the falling rate rather than vanishing at once.
			if(curAlpha > 0.0f)
			{
				curAlpha -= downSpeed * Time.deltaTime;
				if(curAlpha <= 0.0f)
				{
					curAlpha = 0.0f;
				}
			}
		}
		
		WarningText.GetComponent<tk2dTextMesh>().color = new Color(1.0f, 0.0f, 0.0f, curAlpha);
	}
}
