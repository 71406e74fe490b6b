/*
 * Base MonoBehaviour that routes login, profile, score, access-token and push-token events to
 * overridable handlers. OnEnable subscribes every handler to the static events of
 * PR_PluginsManager, PR_Facebook and PR_PushManager, then calls OnScriptEnable. OnDisable removes
 * the same handlers before calling OnScriptDisable. Subclasses hook in through those two virtual
 * methods, since OnEnable and OnDisable are private here. The default handlers append status text
 * to PR_Config.Results and call AldaRex methods.
 */
using UnityEngine;
using System;
using System.Collections;
using NorlaNo;

namespace NorlaNo
{
	public class PR_Object : MonoBehaviour {

		protected virtual void OnScriptEnable(){}
		
		protected virtual void OnScriptDisable(){}
		
		void OnEnable()
		{
			PR_PluginsManager.didLoggedInEvent += didLoggedInEvent;
			PR_Facebook.connectionFailedEvent += connectionFailedEvent;
			PR_Facebook.fbProfileSucceedEvent += fbProfileSucceedEvent;
			PR_Facebook.fbProfileFailedEvent += fbProfileFailedEvent;
			PR_Facebook.fbSortedScoreEvent += fbSortedScoreEvent;
			
			PR_PluginsManager.invalidAccessTokenEvent += invalidAccessTokenEvent;
			
			PR_PushManager.deviceTokenSavedEvent += deviceTokenSavedEvent;
			PR_PushManager.deviceTokenErrorEvent += deviceTokenErrorEvent;
			OnScriptEnable();
		}

		/// <summary>
		/// Every += in OnEnable needs a matching -= here. The static events hold a reference to
		/// this component, so without removal a disabled or destroyed object would still be called.
		/// </summary>
		void OnDisable()
		{

			PR_PluginsManager.didLoggedInEvent -= didLoggedInEvent;
			PR_Facebook.connectionFailedEvent -= connectionFailedEvent;
			PR_Facebook.fbProfileSucceedEvent -= fbProfileSucceedEvent;
			PR_Facebook.fbProfileFailedEvent -= fbProfileFailedEvent;
			PR_Facebook.fbSortedScoreEvent -= fbSortedScoreEvent;

			PR_PluginsManager.invalidAccessTokenEvent -= invalidAccessTokenEvent;
			
			PR_PushManager.deviceTokenSavedEvent -= deviceTokenSavedEvent;
			PR_PushManager.deviceTokenErrorEvent -= deviceTokenErrorEvent;
			OnScriptDisable();
		}
		
		/// <summary>
		/// A successful login starts AldaRex.GetGamerInfo. The profile-success handler below then
		/// saves what was loaded.
		/// </summary>
		protected virtual void didLoggedInEvent( string message ) {
			Debug.Log ("PR_Facebook successfully logged in .. Loading the user profile");
			PR_Config.Results += "PR_Facebook successfully logged in .. Loading the user profile";
			AldaRex.GetGamerInfo(true);
		}
		
		protected virtual void connectionFailedEvent( string message )
		{
			Debug.Log ("Connection Failed : " + message);
			PR_Config.Results += "Connection Failed :" + message;
			AldaRex.SaveGamerInfo(true);
		}
		
		protected virtual void fbProfileSucceedEvent( string message ) {
			Debug.Log ("Gamer Profile successfully loaded and saving them into prefs");
			PR_Config.Results += "Gamer Profile successfully loaded and saving them into prefs";
			
			AldaRex.SaveGamerInfo(true);
		}
		
		protected virtual void fbProfileFailedEvent( string message ) {
			PR_Config.Results += "Facebook profile loading failed : " + message;
			Debug.LogWarning(message);
		}
		
		protected virtual void fbSortedScoreEvent( ArrayList scoreList ) {
			Debug.Log ("Sorted score list retrieved");
						
			// The foreach casts each ArrayList element to PR_FBScore, so an element of any other
			// type throws InvalidCastException.
			foreach(PR_FBScore score in scoreList)
			{
			    string str = score.GamerName + " : " + score.FacebookID + " : " + score.ScoreData;
				Debug.Log ( str );
				
				PR_Config.Results += "\n" + str;
				
				//Daily Score로 등록되어 있는 점수가 만료되었는지 체크합니다.
				if (DateTime.Compare(score.CreatedAt, score.DailyExpiryDate) < 1)
				{
					
				}
			}
		}
		
		protected virtual void invalidAccessTokenEvent() {
			AldaRex.LogoutFacebook();
			AldaRex.LoginWithFacebook();
		}
		
		
		protected virtual void deviceTokenSavedEvent( string message ) {
			PR_Config.Results += "Successfully saved new device token : " + message;
			Debug.Log (message);
		}
		
		protected virtual void deviceTokenErrorEvent( string message ) {
			PR_Config.Results += "Error while saving device token to the server " + message;
			Debug.LogWarning(message);
		}
	}
	
}
