/*
 * Sends game-level requests to the server: an existence check, a load, and a reset of the game's
 * data. Each method builds the same table of app key and game ID from PR_Config and passes it to
 * the inherited Get call with its own endpoint. The caller's callback is used when given, and a
 * logging default otherwise.
 */
using UnityEngine;
using System;
using System.Collections;

namespace NorlaNo {
	public class PR_Game : PR_Resource
	{
		private string app_username = string.Empty;
		private string app_password = string.Empty;

		public PR_Game() : base() {
			
		}

		public string AppUsername {
			get {
				return this.app_username;
			}
		}

		public string AppPassword {
			get {
				return this.app_password;
			}
		}

		public void IsGameExist(Func<WWW, int> callbackFunction = null) {
			Hashtable h = new Hashtable();
			// Both keys come from PR_Config, so the request targets whatever game is configured
			// there.
			h.Add( "app_key",PR_Config.AppKey	);
			h.Add( "game_id",PR_Config.GameID );
			if (callbackFunction != null) {
				this.Get("game/is_game_exist", h, callbackFunction);
			}
			else {
				this.Get("game/is_game_exist", h, this.CallbackGameExist);
			}
		}

		public void LoadGame(Func<WWW, int> callbackFunction = null) {
			Hashtable h = new Hashtable();
			h.Add( "app_key",PR_Config.AppKey	);
			h.Add( "game_id",PR_Config.GameID );
			if (callbackFunction != null) {
				this.Get("game/load_game", h, callbackFunction);
			}
			else {
				this.Get("game/load_game", h, this.CallbackGameInfo);
			}
		}

		/// <summary>
		/// Takes the same parameters and default callback as LoadGame.
		/// </summary>
		public void ResetGameData(Func<WWW, int> callbackFunction = null) {
			Hashtable h = new Hashtable();
			h.Add( "app_key",PR_Config.AppKey	);
			h.Add( "game_id",PR_Config.GameID );
			if (callbackFunction != null) {
				this.Get("game/reset_game_data", h, callbackFunction);
			}
			else {
				this.Get("game/reset_game_data", h, this.CallbackGameInfo);
			}
		}

		/// <summary>
		/// Both default callbacks only write the raw response to the log and return 0.
		/// </summary>
		int CallbackGameExist(WWW www) {
			Debug.Log("Gamer List : " + www.text);
			return 0;
		}
		
		int CallbackGameInfo(WWW www) {
			Debug.Log("Gamer List : " + www.text);
			return 0;
		}
	}
}
