using UnityEngine;

public class MenuMusic : MonoBehaviour
{
	public MenuMusic ()
    {
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Checked every frame, so a mute toggle takes effect at once.
		if(!PlayerProfile.MuteMusic)
		{
			audio.volume = 0.6f;
		}
		else
		{
			audio.volume = 0;
		}
	}
}
