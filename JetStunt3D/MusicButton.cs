/*
 * Keeps the on/off button and the sound manager in step with PlayerProfile.MuteMusic. Start
 * applies the saved setting, and each click flips the setting, toggles the button and mutes or
 * unmutes the sound.
 */
using UnityEngine;

//This class control On/Off sounds and music

public class MusicButton : MonoBehaviour {
	
	public QuadOnOffButton btnOnOff;
	
	// Use this for initialization
	void Start () {
		
		btnOnOff.AddEventListener(gameObject, "onMusicClicked");
		btnOnOff.Initialise(PlayerProfile.MuteMusic);
		
		if(PlayerProfile.MuteMusic)
		{
			SoundManager.instance.MuteSound(true);
			btnOnOff.ToggleOff();
		}
		else
		{
			btnOnOff.ToggleOn();
		}
	}

	void onMusicClicked()
	{
		PlayerProfile.MuteMusic = !PlayerProfile.MuteMusic;
		btnOnOff.Toggle();
			
		SoundManager.instance.MuteSound(PlayerProfile.MuteMusic);

	}

}
