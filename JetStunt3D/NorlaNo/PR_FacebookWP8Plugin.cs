/*
 * Keeps Facebook sign-in callbacks as private static delegates behind public events, and offers
 * login, app-request, feed and sign-in handler methods whose bodies are empty. The two queries
 * return fixed answers: the session always reports valid and the access token is an empty string.
 */
namespace NorlaNo
{
	using System;

	// Unity interface for the AldaRex SDK
	public static class PR_FacebookWP8Plugin
	{
		/// <summary>
		/// Each event below adds to or removes from one of these fields, so a field stays null
		/// until its first handler subscribes and is null again once all are removed.
		/// </summary>
		private static Action<bool> s_OnFBStartLogginIn;
		private static Action<bool> s_OnFBAuthSucceed;
		private static Action<string> s_OnFBAuthFail;
		private static Action<string> s_OnFBLoggedInCompleted;
		private static Action<string> s_OnFBLoggedOutCompleted;


		public static event Action<bool> OnFBStartLogginIn
		{
			add { s_OnFBStartLogginIn += value; }
			remove { s_OnFBStartLogginIn -= value; }
		}

		/// <summary>
		/// authSucceedEvent stores into s_OnFBAuthSucceed, and the three string events below map to
		/// the fail, logged-in and logged-out fields in that order.
		/// </summary>
		public static event Action<bool> authSucceedEvent
		{
			add { s_OnFBAuthSucceed += value; }
			remove { s_OnFBAuthSucceed -= value; }
		}

		public static event Action<string> authFailedEvent
		{
			add { s_OnFBAuthFail += value; }
			remove { s_OnFBAuthFail -= value; }
		}

		public static event Action<string> didLoggedInEvent
		{
			add { s_OnFBLoggedInCompleted += value; }
			remove { s_OnFBLoggedInCompleted -= value; }
		}

		public static event Action<string> didLoggedOutEvent
		{
			add { s_OnFBLoggedOutCompleted += value; }
			remove { s_OnFBLoggedOutCompleted -= value; }
		}
		
		// Writes
		public static void FacebookInitialise(string appID, string appSecret)
		{
		}
		
		public static void FacebookLoginWithPermissions(string permissions)
		{
		}

		public static void FacebookLogout()
		{
		}
		
		public static bool FacebookIsSessionValid()
		{
			// Reports a valid session whether or not a login was made.
			return true;
		}
		
		// Access token and info
		public static string GetAccessToken()
		{
			// Returns an empty string rather than null.
			return "";
		}
		
		// Request Dialog related stuff "friendID" is optional (not used for bInviteFriends == true)
		public static void InviteFriends(string message)
		{
		}
		
		public static void FacebookAppRequest(string friendID, string message)
		{
		}
		
		public static void FacebookAppRequestToFriends(string message)
		{
		}
		
		public static void FacebookDeleteAppRequest(string request_id)
		{
		}        
		
		// Feed related stuff
		public static void FacebookPostFeedMessage(string friendID, string name, string caption, string description, string link, string picture_link, string message)
		{
		}

		/// wp8 handlers
		///

		public static void AuthenticationSucceed(string message)
		{
		}

		/// <summary>
		/// Like AuthenticationSucceed, these handlers take a message and return without calling the
		/// stored delegates.
		/// </summary>
		public static void AuthenticationFailed(string message)
		{
		}

		public static void LogInCompleted(string message)
		{
		}

		public static void LogoutCompleted(string message)
		{
		}
	}
}
