/*
 * Main menu that switches to each test screen: every button loads a scene by name, so each name
 * must match a scene added to the build, and the load replaces this menu.
 */
using UnityEngine;

public class PR_Menu_Main : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	void OnGUI () {
        // A 400 by 600 pixel column placed 200 pixels in from the top left.
        GUILayout.BeginArea(new Rect(200, 200, 400, 600));

        if (GUILayout.Button("APIs Test", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_APITests");
        }

        if (GUILayout.Button("Facebook Dialog Test", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_FacebookDialogs");
        }

        if (GUILayout.Button("Facebook WorkFlow", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_FacebookWorkFlow");
        }

        if (GUILayout.Button("In App Purchases", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_InAppPurchases");
        }

        if (GUILayout.Button("Push Notification", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_PushNotification");
        }

        GUILayout.EndArea();
	}
}
