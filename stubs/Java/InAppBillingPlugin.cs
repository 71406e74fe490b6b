// Stand-in for the game's Java billing plug-in (com.TorroFen.InAppBilling.InAppBillingPlugin): no
// store is reached and nothing is paid. A purchase answers PR_StoreKitManager with a cancelled
// response, unless a test has set PayNextPurchase (nothing in the program sets it).
using System;
using UnityEngine;
using com.unity3d.player;

namespace com.TorroFen.InAppBilling
{
    public class InAppBillingPlugin
    {
        const string Receiver = "PR_StoreKitManager";
        static readonly InAppBillingPlugin the = new InAppBillingPlugin();

        /// <summary>For tests only: the next purchase is paid (the flag is then cleared).</summary>
        public static bool PayNextPurchase;

        public static InAppBillingPlugin instance() { return the; }

        public void StartInAppBilling(string publicKey)
        {
            Debug.Log("Billing: start");
            UnityPlayer.UnitySendMessage(Receiver, "BillingSupported", "true");
        }

        public void StopInAppBilling() { Debug.Log("Billing: stop"); }

        public void PurchaseItem(string productId)
        {
            bool paid = PayNextPurchase;
            PayNextPurchase = false;
            Debug.Log("Billing: purchase " + productId + (paid ? " (paid)" : " (not paid)"));
            if (!paid)
            {
                UnityPlayer.UnitySendMessage(Receiver, "RequestPurchaseResponseReceived",
                    productId == "android.test.item_unavailable" ? "RESULT_ITEM_UNAVAILABLE" : "RESULT_USER_CANCELED");
                return;
            }
            UnityPlayer.UnitySendMessage(Receiver, "RequestPurchaseResponseReceived", "RESULT_OK");
            UnityPlayer.UnitySendMessage(Receiver, "PurchaseStateChanged",
                "{\"orderId\":\"" + Guid.NewGuid().ToString("N") + "\",\"productId\":\"" + productId + "\",\"purchaseState\":0}");
        }

        public void RestoreTransactions()
        {
            Debug.Log("Billing: restore transactions");
            UnityPlayer.UnitySendMessage(Receiver, "RestoreTransactionResponseReceived", "RESULT_OK");
        }
    }
}
