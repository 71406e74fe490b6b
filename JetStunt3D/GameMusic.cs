/*
 * While enabled, listens through Messenger for mute and level-finish events. It sets the
 * AudioSource volume to 0.6 or 0 from PlayerProfile.MuteMusic rather than the event value, and
 * stops playback when a level ends.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour {
	
	AudioClip Snd_Loop01 = null;
	AudioClip Snd_Loop02 = null;
	AudioClip Snd_Loop03 = null;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		Messenger<bool>.AddListener("MusicMuted", new Callback<bool> (OnMusicMuted));	
		Messenger<bool>.AddListener("LevelFinished", new Callback<bool> (OnLevelFinished));	
	}
	
	void OnDisable(){
		Messenger<bool>.RemoveListener("MusicMuted", new Callback<bool> (OnMusicMuted));	
		Messenger<bool>.RemoveListener("LevelFinished", new Callback<bool> (OnLevelFinished));	
	}
	
	void OnMusicMuted(bool val){
		if (!PlayerProfile.MuteMusic){
			audio.volume = 0.6f;
		}
		else{
			audio.volume = 0.0f;
		}
	}
	
	void OnLevelFinished(bool val){
		audio.Stop ();	
	}

}
