/*
 * Orbits rotationCenter around the world up axis at speed degrees per second, and the static
 * rotating flag pauses every instance at once.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {
	public static bool rotating = true;
	public Transform rotationCenter;
	public float speed = 30f;

	void Update () {
		if (rotating) {
			base.transform.RotateAround(this.rotationCenter.position, Vector3.up, this.speed * Time.deltaTime);
		}
	}
}
