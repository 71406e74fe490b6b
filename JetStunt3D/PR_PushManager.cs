/*
 * Receives push-registration results and keeps the gamer's stored Android device token current on
 * the server. DeviceRegistered compares the new token with the loaded gamer's Android token. On a
 * change it stores the token, sends the gamer record through CreateGamer and saves local gamer
 * info. CallbackUpdateGamer then saves again and raises a saved or error event, and the single
 * scene instance is found on demand through Instance.
 */
using UnityEngine;
using System;
using NorlaNo;


public class PR_PushManager : MonoBehaviour
{
	
	public static event Action<string> deviceRegisteredEvent;
	public static event Action<string> deviceUnRegisteredEvent;
	public static event Action<string> deviceTokenSavedEvent;
	public static event Action<string> deviceTokenErrorEvent;
	
	/// <summary>
	/// Starts true and is read or written only through the IOSeviceTokenSent property.
	/// </summary>
	private bool iosDeviceTokenSent = true;
	
	/// <summary>
	/// Cached on the first lookup through FindObjectOfType and cleared on quit; Instance returns
	/// null when the scene has no such object.
	/// </summary>
	private static PR_PushManager s_Instance = null;
	
    public static PR_PushManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(PR_PushManager)) as PR_PushManager;
				if (s_Instance == null)
				Debug.Log("Could not locate an PR_PushManager object. \n You have to have exactly one PR_PushManager in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	public bool IOSeviceTokenSent
	{ get{ return iosDeviceTokenSent; } set { iosDeviceTokenSent = value; }}
	
	void Awake()
	{
		// Renames the GameObject to the class name, so the object can be found by that name.
		gameObject.name = this.GetType().ToString();
	}
	
	public void DeviceRegistered(string token)
	{
		// Each step is also appended to PR_Config.Results as a running text log.
		Debug.Log("Device token received : " + token);
		PR_Config.Results = PR_Config.Results + "\nDevice token received : " + token;
        
        // The token is compared with and saved into the gamer record, so without a loaded gamer
        // nothing happens, not even deviceRegisteredEvent.
        if(PR_Facebook.prGamer == null)
        {
            Debug.LogWarning("Facebook PRGamer must be loaded first");
            return;
        }
        
        if(deviceRegisteredEvent != null)
        {
            deviceRegisteredEvent(token);
        }
        if(CheckUpdate(token))
		{
            //Set the new notification ID in the server
            if(PR_Facebook.prGamer != null)
            {
                PR_Facebook.prGamer.DeviceTokenAndroid = token;
            }
            // Sends the updated gamer record to the server; CallbackUpdateGamer handles the
            // result.
            PR_Facebook.prGamer.CreateGamer(CallbackUpdateGamer);
            AldaRex.SaveGamerInfo(true);
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Updating device token to the server.");
			}
		}
		else
		{
			if(!PR_Config.bReleaseVersion)
			{
				Debug.Log("Device token already existed...exiting....");
			}
			PR_Config.Results += "\nDevice token already existed...exiting....";
		}
	}
    
    public void DeviceUnRegistered(string message)
    {
        if(deviceUnRegisteredEvent != null)
        {
            deviceUnRegisteredEvent(message);
        }
        
		PR_Config.Results += "\nDevice successfully remove from registration";
        Debug.Log("Device successfully remove from registration " + message);
    }
	
	void Update()
	{
	
	}
	
	/// <summary>
	/// Returns true when the new token differs from the gamer's stored Android token. Example:
	/// stored "abc" and new "abc" gives false, so no update is sent; stored "abc" and new "abd"
	/// gives true.
	/// </summary>
	private bool CheckUpdate(string token)
	{
		string result = string.Empty;
		
		string iosToken = PR_Facebook.prGamer.DeviceTokenIOS;
		string androidToken = PR_Facebook.prGamer.DeviceTokenAndroid;
		string windowsToken = PR_Facebook.prGamer.DeviceTokenWP8;
		string blackberryToken = PR_Facebook.prGamer.DeviceTokenBlackberry;
		
		result = androidToken;
		
		Debug.Log(string.Format("Last Token : {0} ... New Token : {1}",result, token));
		PR_Config.Results += "\nLast token : " + result;
		PR_Config.Results += "\nNew token : " + token;
		return (androidToken != token);
	}
	
	private int CallbackUpdateGamer(WWW www)
    {
        if(www.error == null)
        {
            // On success local gamer info is saved again and deviceTokenSavedEvent fires; on
            // failure only deviceTokenErrorEvent fires.
            AldaRex.SaveGamerInfo(false);
            if(deviceTokenSavedEvent != null)
            {
                deviceTokenSavedEvent("Successfully update device token in AldaRex Server");
            }
        }
        else
        {
            if(deviceTokenErrorEvent != null)
            {
                deviceTokenErrorEvent("Error while updatingdevice token to the AldaRex Server");
            }
            
        }
        return 0;
    }
}
