/*
 * Test screen for push notifications. It registers or unregisters the device, refreshes gamer
 * info, and sends a message typed into two text fields to a recipient ID, with the shared
 * PR_Config.Results log shown on the right.
 */
using UnityEngine;

using NorlaNo;

public class PR_Menu_PushNotification : PR_Object {

    float btnHeight = 60;
    string status = string.Empty;

    string recipientID = "665256952";
    string pushMessage = "Hello! Welcome to PlayRivals";

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI () {
        GUILayout.Label("Status : " + status);

        if (GUILayout.Button("Register Device", GUILayout.Height(40)))
        {
            // Registration passes PR_Config.AndroidGCMID as it stands.
            AldaRex_Push.RegisterDevice(PR_Config.AndroidGCMID);
        }

        if (GUILayout.Button("UnRegister Device", GUILayout.Height(40)))
        {
            AldaRex_Push.UnRegisterDevice();
        }
        
        if (GUILayout.Button("Get Gamer Info", GUILayout.Height(btnHeight)))
        {
            AldaRex.GetGamerInfo(true);
        }

        GUILayout.Space(30);

        // Both fields keep what is typed across passes, and the send button reads them as they
        // are, with no check for empty text.
        recipientID = GUILayout.TextField(recipientID, GUILayout.Width(150));
        pushMessage = GUILayout.TextField(pushMessage, GUILayout.Width(300));

        GUILayout.Space(30);

        if (GUILayout.Button("Send Push Notification", GUILayout.Height(40)))
        {  
            AldaRex.SendPushNotification(recipientID, pushMessage, null);
        }

        GUILayout.Space(30);

        if (GUILayout.Button("Go Back to Main Menu", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_Main");
        }

        GUILayout.BeginArea(new Rect(320, 10, 600, 500));
        GUILayout.TextArea(PR_Config.Results, GUILayout.Width(500), GUILayout.Height(400));

        GUILayout.EndArea();
	}
}
