/*
 * Turns off emission on every child particle system in Awake, then re-enables and restarts them
 * all one frame later.
 */
using UnityEngine;
using System.Collections;

// unity bug fix
public class CFX_ShurikenThreadFix : MonoBehaviour {
	ParticleSystem[] systems;

	void Awake () {
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems) {
			ps.enableEmission = false;
		}
		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame () {
		yield return null;
		
		foreach(ParticleSystem ps in systems) {           
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
}
