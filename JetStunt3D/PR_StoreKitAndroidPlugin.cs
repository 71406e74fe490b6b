/*
 * Forwards in-app billing calls to a Java plugin singleton fetched in the static constructor. A
 * static flag makes starting and stopping billing idempotent. Purchase and restore start billing
 * first, so callers need no separate start call.
 */
using UnityEngine;
using NorlaNo;

public class PR_StoreKitAndroidPlugin : MonoBehaviour
{
	private static AndroidJavaObject _storeKitPlugin;

	/// <summary>
	/// Tracks whether StartInAppBilling has been sent and not stopped since.
	/// </summary>
	private static bool initialised = false;

	static PR_StoreKitAndroidPlugin()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass("com.TorroFen.InAppBilling.InAppBillingPlugin"))
		{
			_storeKitPlugin = cls.CallStatic<AndroidJavaObject>("instance");
		}
	}
	
	public static void StartInAppBilling()
	{
		if(!initialised)
		{
			initialised = true;
			_storeKitPlugin.Call("StartInAppBilling", PR_Config.AndroidPublicKey);
		}
	}

	public static void StopInAppBilling()
	{
		if(initialised)
		{
			initialised = false;
			_storeKitPlugin.Call("StopInAppBilling");
		}
	}

	public static void RequestProducts()
	{
	}

	public static void onBillingSupported()
	{
		_storeKitPlugin.Call("StopInAppBilling");
	}

	public static void PurchaseItem(string productID)
	{
		StartInAppBilling();
		_storeKitPlugin.Call("PurchaseItem", productID);
	}

	public static void RestoreTransaction()
	{
		StartInAppBilling();
		_storeKitPlugin.Call("RestoreTransactions");
	}
}
