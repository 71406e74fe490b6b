using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen fade: this object's renderer covers the screen and its alpha is tweened.
/// </summary>
public class FadeManager : MonoBehaviour
{
	private static FadeManager s_Instance = null;

	public static FadeManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(FadeManager)) as FadeManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an FadeManager object. \n You have to have exactly one FadeManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	/// <summary>
	/// FadeToBlack covers the screen; FadeToNormal and Out uncover it. Runs while paused too.
	/// </summary>
	public void FadeTo(EFadeType type, float time)
	{
		Hashtable tableParams = new Hashtable();
		tableParams.Add("useEstimatedTime", true);

		LeanTween.alpha(gameObject, type == EFadeType.FadeToBlack ? 1f : 0f, time, tableParams);
	}
}
