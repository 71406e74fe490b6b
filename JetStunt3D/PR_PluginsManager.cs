/*
 * A singleton MonoBehaviour that relays Facebook plugin events through its own static events.
 * Instance finds the scene object lazily and logs when there is none, and OnApplicationQuit clears
 * the reference. While enabled, it subscribes to four PR_FacebookWP8Plugin events, and each
 * handler calls a public method that raises the matching static event and then logs. The other
 * public methods raise dialog, request and invalid-token events, and Awake renames the host object
 * to the type name.
 */
using UnityEngine;
using System;
using NorlaNo;

public class PR_PluginsManager : MonoBehaviour {
	// singleton instance of this mono behaviour
	static PR_PluginsManager s_Instance = null ;

	public static PR_PluginsManager Instance
	{
		get
		{
			if ( s_Instance == null )
			{
				// When no object exists, s_Instance stays null, so every later access searches the
				// scene again.
				s_Instance = FindObjectOfType ( typeof ( PR_PluginsManager ) ) as PR_PluginsManager ;
				if ( s_Instance == null )
				{
					Debug.Log ( "Could not locate an PR_PluginsManager object. \n"
					           + " You have to have exactly one PR_PluginsManager in the scene." ) ;
				}
			}
			
			return s_Instance ;
		}
	}
	
	void OnApplicationQuit ()
	{
		// release reference on exit
		s_Instance = null;
	}
	
	void Awake ()
	{
		gameObject.name = GetType().ToString();
	}

	void OnEnable()
	{
		// Subscriptions are paired with OnDisable so a re-enabled manager does not add duplicate
		// handlers.
		PR_FacebookWP8Plugin.authSucceedEvent += OnAuthSucceedEvent ;
		PR_FacebookWP8Plugin.authFailedEvent += OnAuthFailedEvent ;

		PR_FacebookWP8Plugin.didLoggedInEvent += OnLoggedInEvent ;
		PR_FacebookWP8Plugin.didLoggedOutEvent += OnLoggedOutEvent ;
	}

	void OnDisable()
	{
		PR_FacebookWP8Plugin.authSucceedEvent -= OnAuthSucceedEvent ;
		PR_FacebookWP8Plugin.authFailedEvent -= OnAuthFailedEvent ;
		PR_FacebookWP8Plugin.didLoggedInEvent -= OnLoggedInEvent ;
		PR_FacebookWP8Plugin.didLoggedOutEvent -= OnLoggedOutEvent ;
	}
	
	/// <summary>
	/// The bool is ignored; the fixed "Succeed" text only appears in the log, because
	/// authSucceedEvent takes no arguments.
	/// </summary>
	void OnAuthSucceedEvent(bool value)
	{
		AuthenticationSucceed("Succeed");
	}
	
	void OnAuthFailedEvent(string message)
	{
		AuthenticationFailed(message);
	}
	
	void OnLoggedInEvent (string message )
	{
		LogInCompleted(message);
	}
	
	void OnLoggedOutEvent (string message)
	{
		LogoutCompleted(message);
	}
	
	
	//Call Backs
	public static event Action authSucceedEvent;
	public void AuthenticationSucceed (string message )
	{
		// Subscribers run before the log line, so a handler that throws skips the log.
		if ( authSucceedEvent != null )
		{
			authSucceedEvent () ;
		}
		Debug.Log ( "Get Authentication Succeed from the plugins " + message ) ;
	}

	public static event Action <string> authFailedEvent;
	public void AuthenticationFailed (string message )
	{
		if ( authFailedEvent != null )
		{
			authFailedEvent ( message ) ;
		}
		Debug.Log ( "Get Authentication Failed from the plugins " + message ) ;
	}


	public static event Action<string> didLoggedInEvent;
	public void LogInCompleted (string message )
	{
		if ( didLoggedInEvent != null )
		{
			didLoggedInEvent ( message ) ;
		}
		Debug.Log ( "Get Logged in message from the Plugins : " + message ) ;
	}

	public static event Action<string> didLoggedOutEvent;
	public void LogoutCompleted (string message)
	{
		if ( didLoggedOutEvent != null )
		{
			didLoggedOutEvent ( message ) ;
		}
		
		Debug.Log ( "Get Logged out message from the Plugins : " + message ) ;
	}

	public static event Action invalidAccessTokenEvent ;
	public void InvalidAccessTokenEvent()
	{
		if ( invalidAccessTokenEvent != null )
		{
			invalidAccessTokenEvent () ;
		}
		// Besides raising the event, this appends a line to PR_Config.Results.
		PR_Config.Results += "\nAccess token is not valid" ;
		Debug.Log ( "Access Token is not valid" )  ;
	}

	public void FacebookError ( string message )
	{
	}

	public void LoginDialogError ( string message )
	{
	}
	
	public void LoginDialogCancelled (string message)
	{
	}

	public static event Action<string> dialogSucceedEvent  ;
	/// <summary>
	/// The dialog and request relays raise their events without logging, unlike the authentication
	/// ones.
	/// </summary>
	public void FBDialogSucceed ( string message )
	{
		if ( dialogSucceedEvent != null )
		{
			dialogSucceedEvent ( message ) ;
		}
	}
	
	public static event Action<string> dialogCancelEvent ;
	public void FBDialogCancelled (string message)
	{
		if ( dialogCancelEvent != null )
		{
			dialogCancelEvent ( message ) ;
		}
	}
	
	public static event Action<string> dialogErrorEvent;
	public void FBDialogFailed (string message)
	{
		if ( dialogErrorEvent != null )
		{
			dialogErrorEvent ( message ) ;
		}
	}

	public static event Action<string> requestReceivedEvent ;
	/// <summary>
	/// Forwards the message unchanged; nothing happens when there are no subscribers.
	/// </summary>
	public void FBRequestReceived ( string message)
	{
		if ( requestReceivedEvent != null )
		{
			requestReceivedEvent (  message ) ;
		}
	}

	public static event Action<string> requestFailedEvent ;
	public void FBRequestFailed (string message)
	{
		if ( requestFailedEvent != null )
		{
			requestFailedEvent ( message ) ;
		}
	}
}
