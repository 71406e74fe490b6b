/*
 * Holds inspector references for one app entry's icon, texts and install button.
 */
using UnityEngine;
using RaldeVio;

public class PelteRia_Item : MonoBehaviour {

    public GameObject Icon;

    public tk2dTextMesh txtName;
    public tk2dTextMesh txtDescription;

    public QuadButton btnInstall;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
