/*
 * Test screen for in-app billing. Billing starts when the scene starts and stops when this object
 * is destroyed. In between, each button sends one purchase or store request through AldaRex, while
 * the right panel shows the shared PR_Config.Results log.
 */
using UnityEngine;

using NorlaNo; 

public class PR_Menu_InAppPurchases : MonoBehaviour {

    float btnHeight = 40;
    /// <summary>
    /// Buttons pick IDs by index 0 to 4, so reordering this array changes what each button buys;
    /// the two android.test IDs are Google Play's reserved test products.
    /// </summary>
    static string[] productsIDs = new string[] { "ntp_coins_small_pack", "ntp_coins_medium_pack", "ntp_coins_large_pack", "android.test.purchased", "android.test.item_unavailable" };
	
	// Use this for initialization
	void Start () {

        AldaRex.StartInAppBilling();
	}

    /// <summary>
    /// Loading another scene, as Go Back does, destroys this object and so stops billing.
    /// </summary>
    void OnDestroy()
    {
        AldaRex.StopInAppBilling();
    }
	
	
	void OnGUI () {

        GUILayout.BeginArea(new Rect(100, 50, 200, 800));

        if (GUILayout.Button("Buy Small Pack", GUILayout.Height(btnHeight)))
        {
            AldaRex.PurchaseItem(productsIDs[0]);
        }

        if (GUILayout.Button("Buy Medium Pack", GUILayout.Height(btnHeight)))
        {
            AldaRex.PurchaseItem(productsIDs[1]);
        }

        if (GUILayout.Button("Buy Large Pack", GUILayout.Height(btnHeight)))
        {
            AldaRex.PurchaseItem(productsIDs[2]);
        }

        GUILayout.Space(20);

        if (GUILayout.Button("Android purchased test", GUILayout.Height(btnHeight)))
        {
            AldaRex.PurchaseItem(productsIDs[3]);
        }

        if (GUILayout.Button("Android Item unavailable test", GUILayout.Height(btnHeight)))
        {
            AldaRex.PurchaseItem(productsIDs[4]);
        }

       

        GUILayout.Space(20);

        if (GUILayout.Button("Request Products", GUILayout.Height(btnHeight)))
        {
            AldaRex.RequestProducts();
        }

        if (GUILayout.Button("Restore Transactions", GUILayout.Height(btnHeight)))
        {
            AldaRex.RestoreTransaction();
        }

        GUILayout.Space(50);

        if (GUILayout.Button("Go Back", GUILayout.Height(btnHeight)))
        {
            Application.LoadLevel("PR_Menu_Main");
        }
        GUILayout.EndArea();

        // Display Utility
        GUILayout.BeginArea(new Rect(320, 10, 600, 500));
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("Clear", GUILayout.Width(150)))
        {
            PR_Config.Results = string.Empty;
        }

        GUILayout.EndHorizontal();

        // The returned text is discarded, so the log cannot be edited here.
        GUILayout.TextArea(PR_Config.Results, GUILayout.Width(500), GUILayout.Height(400));

        GUILayout.EndArea();
	}
}
