namespace NorlaNo
{
	using System;
	using System.Diagnostics;

	// For now we have 3 platform specific inplementations, Android, iOS and Windows Phone 8 (Microsoft)

	// Specifically to declare where we will show ads
	public enum BannerLocation 
	{
		UPPER_LEFT,
		UPPER_RIGHT,
		UPPER_CENTER,
		LOWER_LEFT,
		LOWER_RIGHT,
		LOWER_CENTER
	};

	// A simple product license class designed to house as little info as necessary.
	public class ProductLicense
	{
		public bool IsActive { get; set; }
		public bool IsConsumable { get; set; }
		public string ProductId { get; set; } // identify the item
	}

	// A class to house our implementation of all our SDK services.
	public static class CyteTro
	{
		/// <summary>
		/// Backing delegates are private so only this class can raise them; subscribers can only
		/// add or remove handlers through the events below.
		/// </summary>
		private static Action<string> s_OnIAPPurchaseFailed;
		private static Action<string> s_OnIAPPurchaseSucceeded;

		// Assignable to events
		public static event Action<string> OnIAPPurchaseFailed
		{
			add { s_OnIAPPurchaseFailed += value; }
			remove { s_OnIAPPurchaseFailed -= value; }
		}

		public static event Action<string> OnIAPPurchaseSucceeded
		{
			add { s_OnIAPPurchaseSucceeded += value; }
			remove { s_OnIAPPurchaseSucceeded -= value; }
		}

		
		public static bool IsTrial()
		{
			// Reports a full version; together with IsActive returning false, a caller treating
			// "not trial" as licensed will disagree with one checking IsActive.
			return false;
		}

		public static bool IsActive()
		{
			return false;
		}

		public static void DisableTrial()
		{
		}

		public static ProductLicense GetProductLicense(string productID)
		{
			// Always null, so callers must handle a missing license rather than read its fields.
			return null;
		}
		
		public static void PurchaseItem(string productID)
		{
			// Simulate a failed purchase
			if (s_OnIAPPurchaseFailed != null)
			{
				// Only the failure event is raised, and synchronously before PurchaseItem returns,
				// so a handler runs inside the caller's stack; with no subscribers the call does
				// nothing.
				s_OnIAPPurchaseFailed(productID + " : IAP is not available in Editor");
			}
		}
		
		public static void RequestProducts()
		{
		}


		// Tile Stuff
		public static void UpdateFlipTileData(string title, int count, string backTitle, string backContent, string wideBackContent, string smallBackgroundURL, string backgroundURL, string wideBackgroundURL, string backBackGroundURL, string wideBackBackgroundURL)
		{
		}
		
		/// <summary>
		/// The alpha and colour bytes each range 0 to 255 by type; they are accepted and ignored.
		/// </summary>
		public static void UpdateIconicTileData(string a_Title, int a_Count, string a_WideContent1, string a_WideContent2, string a_WideContent3, string a_SmallImageURL, string a_ImageURL, byte a_Alpha, byte a_Red, byte a_Green, byte a_Blue)
		{
		}
		
		public static void UpdateCycleTileData(string a_Title, int a_Count, string a_SmallBackgroundURL, string[] a_CycleImageURLs)
		{
		}
		
		public static void UpdateTileCountOnly(int a_Count)
		{
		}
		
		// Sharing Info - SMS and Email
		public static void ShareStatusUpdate(string statusUpdate)
		{
		}
		
		public static void ShareLink(string title, string message, string url)
		{
		}		
		
		public static void ComposeEmail( string subject, string body, string to, string cc, string bcc )
		{
		}
		
		public static void ComposeSMS(string body, string numberTo)
		{
		}
		
		
		// Here we declare our delegates for Operation Completion

		private static Action<bool> s_OnMessageBoxOKSelected;
		public static event Action<bool> OnMessageBoxOKSelected
		{
			add { s_OnMessageBoxOKSelected += value; }
			remove { s_OnMessageBoxOKSelected -= value; }
		}

		private static Action<bool> s_OnMessageBoxCancelSelected;
		public static event Action<bool> OnMessageBoxCancelSelected
		{
			add { s_OnMessageBoxCancelSelected += value; }
			remove { s_OnMessageBoxCancelSelected -= value; }
		}

		private static Action<string> s_OnTextInputReceived;
		public static event Action<string> OnTextInputReceived
		{
			add { s_OnTextInputReceived += value; }
			remove { s_OnTextInputReceived -= value; }
		}
		
		
		public static void ShowMessageBox(string title, string text, bool bShowCancelButton = false)
		{
			// Only logs; neither OK nor Cancel events are raised, so code waiting on a button
			// choice never continues.
			Debug.WriteLine("Showing Message Box (Editor)");
		}
		
		public static void DebugWriteLine(string text)
		{
			// The suffix is appended with no separator, so "Saved" prints as "Saved(Editor)".
			Debug.WriteLine(text + "(Editor)");
		}

		public static void OpenURL(string a_URL)
		{
		}
		
		public static void ViewAppInMarket(string a_ContentIdentifier)
		{
		}
		
		public static void ReviewAppInMarket()
		{
		}

		public static void SearchInMarket(string searchTerms)
		{
		}

		/// <summary>
		/// No text is ever delivered through OnTextInputReceived, so input flows relying on it
		/// stall.
		/// </summary>
		public static void BeginKeyboardInput(string title, string description, string defaultText, bool bPassword)
		{
		}
		
		/// <summary>
		/// Writes nothing; a following read will not find the bytes.
		/// </summary>
		public static void WriteAllBytesToIsolatedStorage(byte[] a_Bytes, string a_Path)
		{
		}
		
		// For settings storage
		public static void SetFloat(string key, float value)
		{
		}
		
		public static void SetInt(string key, int value)
		{
		}
		
		public static void SetString(string key, string value)
		{
		}
		
		/// <summary>
		/// Nothing is stored by the setters, so every getter returns the supplied default, e.g.
		/// GetInt("score") gives 0 after SetInt("score", 5).
		/// </summary>
		public static float GetFloat(string key, float defaultVal)
		{
			return defaultVal;
		}
		
		public static int GetInt(string key, int defaultVal = 0)
		{
			return defaultVal;
		}
		
		/// <summary>
		/// Default is the empty string, not null.
		/// </summary>
		public static string GetString(string key, string defaultVal = "")
		{
			return defaultVal;
		}



	} // End of AldaRex Class



	/// Adverts Implementation

	// Other platforms may have ads initialisation, but handle this internally
	public static class InnerActiveWP8
	{

		// Assignable to events.  Note we always pass a bool in, to advise on the state after processing.
		private static Action<bool> s_showBannerEvent;
		private static Action<bool> s_hideBannerEvent;
		private static Action<bool> s_showInterstitialEvent;

		private static string s_appID;
		/// <summary>
		/// Stored but never read by anything in this class.
		/// </summary>
		public static string appID 
		{
			get { return s_appID; }
			set { s_appID = value; } 
		}


		// Assignable to events
		public static event Action<bool> showBannerEvent 
		{
			add { s_showBannerEvent += value; }
			remove { s_showBannerEvent -= value; }
		}

		public static event Action<bool> hideBannerEvent 
		{
			add { s_hideBannerEvent += value; }
			remove { s_hideBannerEvent -= value; }
		}

		public static event Action<bool> showInterstitialEvent 
		{
			add { s_showInterstitialEvent += value; }
			remove { s_showInterstitialEvent -= value; }
		}

		// Simple set up for Adverts in the SDK.       
		public static void Initialise(string id)
		{
			// Empty for WP8.  Handled internally
		}


		// Platform Specific Advert Functions
		public static void ShowBannerAds()
		{
		
		}

		public static void HideBannerAds()
		{

		}

		public static void ShowInterstitial()
		{
		}

	} // End of Class
}
