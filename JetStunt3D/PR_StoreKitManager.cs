/*
 * Turns store results into static Action<string> events. The public callback methods and CyteTro's
 * purchase events each end by raising one of these events. A purchase outcome goes through
 * RequestPurchaseResponseReceived, which raises purchaseResponseEvent and then
 * responseSuccessfulEvent when the message is exactly RESULT_OK, or responseErrorEvent otherwise.
 * The CyteTro subscriptions last only while the component is enabled.
 */
using UnityEngine;
using System;
using NorlaNo;

public class PR_StoreKitManager : MonoBehaviour 
{
	/// <summary>
	/// Found lazily by Instance and cleared on quit. The getter logs and returns null when no such
	/// component is in the scene, so callers must check the result.
	/// </summary>
	private static PR_StoreKitManager s_Instance = null;
		
	//----------------------------------
	//  StoreKit / Jar Callbacks
	//----------------------------------
	
	public static event Action<string> billingSupportedEvent;
	public static event Action<string> purchaseStateChangedEvent;
	public static event Action<string> purchaseResponseEvent;
	public static event Action<string> responseSuccessfulEvent;
	public static event Action<string> responseErrorEvent;
	public static event Action<string> restoreTransactionEvent;
	public static event Action<string> transactionErrorEvent;
	
	public static PR_StoreKitManager Instance
    {
        get
        {

            if (s_Instance == null) {

                s_Instance = FindObjectOfType(typeof(PR_StoreKitManager)) as PR_StoreKitManager;

                if ( s_Instance == null  ) {
                    Debug.Log("Could not locate an PR_StoreKitManager object. \n You have to have exactly one PR_StoreKitManager in the scene.");
                }
            }
			
			return s_Instance;
        }
    }
	
	void OnApplicationQuit() 
	{
		s_Instance = null;	
	}
	
	void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so a disabled manager receives no
		// purchase events, and re-enabling it does not subscribe twice.
		CyteTro.OnIAPPurchaseFailed += OnIAPPurchaseFailed;
		
		CyteTro.OnIAPPurchaseSucceeded += OnIAPPurchaseSucceeded;
	}
	
	void OnDisable()
	{
		CyteTro.OnIAPPurchaseFailed -= OnIAPPurchaseFailed;
		
		CyteTro.OnIAPPurchaseSucceeded -= OnIAPPurchaseSucceeded;
	}
	
	private void OnIAPPurchaseSucceeded(string productID)
	{
		print("Successfully purchased [" + productID + "].");
		
		// Passes the exact string RequestPurchaseResponseReceived compares against, so a success
		// raises purchaseResponseEvent and then responseSuccessfulEvent. The failure handler
		// passes RESULT_ERROR, which ends at responseErrorEvent.
		RequestPurchaseResponseReceived("RESULT_OK");
		
		AldaRex.ShowMessageBox("Successful", "Successfully purchased : " + productID, false);
	}
	
	private void OnIAPPurchaseFailed(string error)
	{
		print(error);
		
		RequestPurchaseResponseReceived("RESULT_ERROR");
		
		AldaRex.ShowMessageBox("Error", error, false);
	}
		
	public void BillingSupported(string message)
    {
		// Each event is checked for null before it is raised, because invoking an event with no
		// subscribers would throw a NullReferenceException.
		if(billingSupportedEvent != null){
			billingSupportedEvent(message);
		}
        Debug.Log("BillingSupported: " + message);
    }
  
    public void PurchaseStateChanged(string message)
    {
		if(purchaseStateChangedEvent != null)
		{
			purchaseStateChangedEvent(message);
		}
        Debug.Log("PurchaseStateChanged: " + message); 
    }
     
    public void RequestPurchaseResponseReceived(string message)
    {
		if(purchaseResponseEvent !=null)
		{
			purchaseResponseEvent(message);
		}
        Debug.Log("RequestPurchaseResponseReceived: " + message);
		
		// The comparison is exact and case-sensitive, so any other message, null included, is
		// routed to the error event.
		if(message == "RESULT_OK")
		{
		    ResponseSuccessfulReceived(message);
		}
		else
		{
			ResponseErrorReceived(message);
		}
    }
	
	public void ResponseErrorReceived(string message)
	{
		if(responseErrorEvent != null)
		{
			responseErrorEvent(message);	
		}
	}
	
	public void ResponseSuccessfulReceived(string message)
	{
		if(responseSuccessfulEvent != null)
		{
			responseSuccessfulEvent(message);	
		}
	}
   
   	public void RestoreTransactionResponseReceived(string message)
    {
		if(restoreTransactionEvent != null)
		{
			restoreTransactionEvent(message);
		}
        Debug.Log("RestoreTransactionResponse: " + message);
    }
	
	public void OnError(string message)
	{
		if(transactionErrorEvent != null)
		{
			transactionErrorEvent(message);
		}
		Debug.Log("On StoreKit Error: " + message);
	}
}
