using UnityEngine;

/// <summary>
/// Screen and world conversions of the Quad UI. Screen positions are normalised (0..1 across the
/// reference screen of GlobalVariables.ScreenWidth x ScreenHeight); the mapping is linear, so it
/// also converts step vectors, and z is passed through.
/// </summary>
public class Utility
{
	/// <summary>
	/// World units per reference pixel.
	/// </summary>
	const float UnitsPerPixel = 0.01f;

	public static Vector3 ScreenToWorldPoint(Vector3 screenPos)
	{
		return new Vector3(screenPos.x * GlobalVariables.ScreenWidth * UnitsPerPixel,
		                   screenPos.y * GlobalVariables.ScreenHeight * UnitsPerPixel,
		                   screenPos.z);
	}

	public static Vector3 WorldToScreenPoint(Vector3 worldPos)
	{
		return new Vector3(worldPos.x / (GlobalVariables.ScreenWidth * UnitsPerPixel),
		                   worldPos.y / (GlobalVariables.ScreenHeight * UnitsPerPixel),
		                   worldPos.z);
	}

	/// <summary>
	/// How much wider the device screen is than the reference screen; the backgrounds are
	/// stretched by it.
	/// </summary>
	public static float GetReverseScaleRatio()
	{
		float reference = (float)GlobalVariables.ScreenWidth / GlobalVariables.ScreenHeight;
		float device = (float)Screen.width / Screen.height;
		return device / reference;
	}

	/// <summary>
	/// Screen offset that keeps left-anchored elements at the device's left edge (right-anchored
	/// ones take it negated); zero when the device has the reference aspect ratio.
	/// </summary>
	public static Vector3 GetOffsetPos()
	{
		return new Vector3((1f - GetReverseScaleRatio()) * 0.5f, 0f, 0f);
	}
}
