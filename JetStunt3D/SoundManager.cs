using UnityEngine;

/// <summary>
/// Plays sound effects and pauses or resumes the scene's background music.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager s_Instance = null;

	public static SoundManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an SoundManager object. \n You have to have exactly one SoundManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	/// <summary>
	/// The scene's music source (MenuMusic or GameMusic).
	/// </summary>
	public AudioSource backgroundMusic;

	public void PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		if (!GlobalVariables.bSoundMute && clip != null)
			AudioSource.PlayClipAtPoint(clip, position, volume);
	}

	public void PauseBackgroundMusic()
	{
		if (backgroundMusic)
			backgroundMusic.Pause();
	}

	public void PlayBackgroundMusic()
	{
		if (backgroundMusic)
			backgroundMusic.Play();
	}

	/// <summary>
	/// Mutes or unmutes all sound and tells the music objects through "MusicMuted".
	/// </summary>
	public void MuteSound(bool mute)
	{
		GlobalVariables.bSoundMute = mute;
		AudioListener.volume = mute ? 0f : 1f;
		Messenger<bool>.Invoke("MusicMuted", mute);
	}
}
