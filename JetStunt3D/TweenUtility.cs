using UnityEngine;
using System.Collections;

/// <summary>
/// Tweens over LeanTween. Positions are in screen space (see Utility.ScreenToWorldPoint).
/// </summary>
public class TweenUtility
{
	/// <summary>
	/// Moves the object to a screen position; with useEstimatedTime the move also runs while the
	/// game is paused.
	/// </summary>
	public static void MoveObjectTo(GameObject obj, Vector3 screenPos, LeanTweenType easeType, float time, float delay = 0f, bool useEstimatedTime = false)
	{
		Hashtable tableParams = new Hashtable();
		tableParams.Add("delay", delay);
		tableParams.Add("ease", easeType);
		tableParams.Add("useEstimatedTime", useEstimatedTime);

		LeanTween.move(obj, Utility.ScreenToWorldPoint(screenPos), time, tableParams);
	}

	/// <summary>
	/// Scales the object; boxes open on a paused game, so scaling is not affected by pausing.
	/// </summary>
	public static void ScaleObjectTo(GameObject obj, Vector3 scale, LeanTweenType easeType, float time, float delay = 0f)
	{
		Hashtable tableParams = new Hashtable();
		tableParams.Add("delay", delay);
		tableParams.Add("ease", easeType);
		tableParams.Add("useEstimatedTime", true);

		LeanTween.scale(obj, scale, time, tableParams);
	}
}
