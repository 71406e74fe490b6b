/*
 * Coin-pack store popup built on HUDBox. Initialise wires the three pack buttons and greys them
 * out as N/A when any of three store or ad flags in GlobalVariables is set. It then shows the coin
 * balance and moves the close button and the coin backdrop by the screen offset, in opposite
 * directions. Each pack handler records the pack type, shows the busy indicator and calls
 * AldaRex.PurchaseItem with the matching product ID. While enabled, the box listens for JetBought
 * and refreshes the coin text.
 */
using UnityEngine;

using NorlaNo;

public class StoreBox : HUDBox {

	/// <summary>
	/// The handlers use only indexes 0 to 2, in small, medium and large order; reordering the array
	/// changes which product each button buys.
	/// </summary>
	static string[] productsIDs = new string[] { "js_coins_small_pack", "js_coins_medium_pack", "js_coins_large_pack", "android.test.purchased", "android.test.item_unavailable" };

	public QuadButton btnSmallCoinsPack;
	public QuadButton btnMediumCoinsPack;
	public QuadButton btnLargeCoinsPack;
	public tk2dTextMesh txtCoins;
	public Transform BackCoins;

	public static GameObject Create()
	{
		return (GameObject)Instantiate(MenuResources.StoreBox);
	}
	
	protected override void Initialise()
	{
		btnSmallCoinsPack.AddEventListener(this.gameObject, "OnSmallCoinsPack");
		btnMediumCoinsPack.AddEventListener(this.gameObject, "OnMediumCoinsPack");
		btnLargeCoinsPack.AddEventListener(this.gameObject, "OnLargeCoinsPack");
		
		if(GlobalVariables.bAmazonStore == true || GlobalVariables.bAdUnionOn == true || GlobalVariables.bBlackBerryAppWorld)
		{
			btnSmallCoinsPack.Deactivate();
			btnMediumCoinsPack.Deactivate();
			btnLargeCoinsPack.Deactivate();
			
			btnSmallCoinsPack.Text = "N/A";
			btnMediumCoinsPack.Text = "N/A";
			btnLargeCoinsPack.Text = "N/A";
		}

		txtCoins.text = PlayerProfile.Coins.ToString();
		txtCoins.Commit();
		
		btnClose.transform.Translate(Utility.ScreenToWorldPoint(Utility.GetOffsetPos()));
		BackCoins.transform.Translate(-Utility.ScreenToWorldPoint(Utility.GetOffsetPos()));
	}

	void OnSmallCoinsPack()
	{
		// The order is fixed: record the pack type, show the busy indicator, then start the
		// purchase.
		GlobalVariables.lastPurchaseType = PurchaseType.CoinsSmallPack;
		BusyIndicatorBox.instance.Show();
		AldaRex.PurchaseItem(productsIDs[0]);
	}
	
	void OnMediumCoinsPack()
	{
		GlobalVariables.lastPurchaseType = PurchaseType.CoinsMediumPack;
		BusyIndicatorBox.instance.Show();
		AldaRex.PurchaseItem(productsIDs[1]);
	}
	
	void OnLargeCoinsPack()
	{
		GlobalVariables.lastPurchaseType = PurchaseType.CoinsLargePack;
		BusyIndicatorBox.instance.Show();
		AldaRex.PurchaseItem(productsIDs[2]);
	}

	void OnEnable()
	{
		// Adding the listener in OnEnable and removing it in OnDisable keeps JetBought calls
		// limited to while the box is active.
		Messenger<bool>.AddListener("JetBought", OnJetBought);
	}
	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("JetBought", OnJetBought);
	}
	
	void OnJetBought(bool val)
	{
		txtCoins.text = PlayerProfile.Coins.ToString();
		txtCoins.Commit();
	}
}
