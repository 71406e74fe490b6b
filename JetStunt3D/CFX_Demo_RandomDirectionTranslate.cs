/*
 * Moves the object each frame along a fixed random direction at speed, optionally adding a
 * constant drift along Physics.gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {
	public bool gravity;
	private Vector3 dir;
	public float speed = 30f;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;

	void Start () {
		this.dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
		// With the default axis (0,0,1), only z survives: (0.6,0.48,0.64) becomes (0,0,0.64), and
		// it is not renormalised.
		this.dir.Scale(this.axis);
		this.dir += this.baseDir;
	}
	
	void Update () {
		base.transform.Translate(this.dir * this.speed * Time.deltaTime);
		if (this.gravity) {
			base.transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}
}
