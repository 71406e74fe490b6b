/*
 * Connects in-app purchase results to the game: on enable it starts billing through
 * NorlaNo.AldaRex and subscribes to the PR_StoreKitManager events, and on disable it unsubscribes
 * and stops billing. A successful response grants coins according to
 * GlobalVariables.lastPurchaseType, which must be set before the purchase starts, then resets it
 * to None. Every handler hides the busy indicator, and errors show a message box that an OK click
 * hides again.
 */
using UnityEngine;
using NorlaNo;

public class StoreKitManager : MonoBehaviour 
{
	GameObject objMessageBox;
	
	public StoreKitManager() { }
	
    void OnEnable() 
    {
		NorlaNo.AldaRex.StartInAppBilling();
		
        // Handlers are added here and removed in OnDisable, so a disabled manager receives no
        // events and re-enabling does not subscribe twice.
        PR_StoreKitManager.responseSuccessfulEvent += responseSuccessfulEvent;
        PR_StoreKitManager.responseErrorEvent += responseErrorEvent;
        PR_StoreKitManager.transactionErrorEvent += transactionErrorEvent;	
        PR_StoreKitManager.restoreTransactionEvent += restoreTransactionEvent;
    }
    
    void OnDisable() 
    {
        //Removes all events
        PR_StoreKitManager.responseSuccessfulEvent -= responseSuccessfulEvent;
        PR_StoreKitManager.responseErrorEvent -= responseErrorEvent;
        PR_StoreKitManager.transactionErrorEvent -= transactionErrorEvent;
        PR_StoreKitManager.restoreTransactionEvent -= restoreTransactionEvent;
		
		NorlaNo.AldaRex.StopInAppBilling();
    }
    
    void responseSuccessfulEvent(string message)
	{
		BusyIndicatorBox.instance.Hide();
		
		Debug.Log("StoreKit Purchase success event : " + GlobalVariables.lastPurchaseType);

		// Small adds 3000, medium 8000 and large 12000 to both the spendable Coins and the
		// CoinsCollected total; any other type, None included, grants nothing but still hides the
		// indicator.
		if(GlobalVariables.lastPurchaseType == PurchaseType.CoinsSmallPack)
		{
			PlayerProfile.Coins += 3000;
			PlayerProfile.CoinsCollected += 3000;
			PlayerInfoBox.instance.UpdateCoins();
			PopupMessage("Congratulations!","Your account has been credited 3,000 coins.", MessageBoxType.OK );
		}
		else if(GlobalVariables.lastPurchaseType == PurchaseType.CoinsMediumPack)
		{
			PlayerProfile.Coins += 8000;
			PlayerProfile.CoinsCollected += 8000;
			PlayerInfoBox.instance.UpdateCoins();
			PopupMessage("Congratulations!","Your account has been credited 8,000 coins.", MessageBoxType.OK );
		}
		else if(GlobalVariables.lastPurchaseType == PurchaseType.CoinsLargePack)
		{
			PlayerProfile.Coins += 12000;
			PlayerProfile.CoinsCollected += 12000;
			PlayerInfoBox.instance.UpdateCoins();
			PopupMessage("Congratulations!","Your account has been credited 12,000 coins.", MessageBoxType.OK );
		}
		
		BusyIndicatorBox.instance.Hide();
		
		// Resetting to None means a second success event without a new purchase grants no more
		// coins.
		GlobalVariables.lastPurchaseType = PurchaseType.None;
    }
    
    void responseErrorEvent(string message)
	{
		BusyIndicatorBox.instance.Hide();
		
		PopupMessage("Error!", "Error while purchasing item.", MessageBoxType.OK);
    }
    
    void transactionErrorEvent(string message)
	{
		BusyIndicatorBox.instance.Hide();
		
		PopupMessage("Error!", "Error while purchasing item.", MessageBoxType.OK);
	
		Debug.Log("StoreKit Purchase transaction error event : " + message);
    }
    
    void restoreTransactionEvent(string message)
	{
		BusyIndicatorBox.instance.Hide();
		
		Debug.Log("Restore the previous transaction : " + message);
    }
	
	void PopupMessage(string title,string message,MessageBoxType type = MessageBoxType.OK)
    {    
		// The box is kept so OnMessageBoxOKClicked can hide it; a newer popup replaces the stored
		// reference.
		objMessageBox = MessageBox.Create(gameObject, title,message, type,2);
	}
	
	void OnMessageBoxOKClicked()
	{		
		objMessageBox.GetComponent<MessageBox>().Hide();		
	}
}
