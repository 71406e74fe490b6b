/*
 * A store entry for one jet. Start reads whether the jet is unlocked and equipped to set the
 * button text. Pressing the button equips an owned jet, or, if the player has enough coins, asks
 * for confirmation in a MessageBox whose OK callback deducts the price, unlocks the jet and equips
 * it. Each item listens for JetEquipped so the others re-enable their buttons when one is equipped
 * from its button.
 */
using UnityEngine;

public class JetItem : MonoBehaviour 
{
    public QuadButton btnEqiup;
	public string name;
	public int price;
	public JetType type;
	private bool bEquipped;
	private bool bUnlocked;
	private bool bConfirmingPurchase;
	
	// Use this for initialization
	void Start () {
		bConfirmingPurchase = false;
		btnEqiup.AddEventListener(gameObject, "onEquip");
		bUnlocked = PlayerProfile.IsJetUnlocked(type);
		bEquipped = (PlayerProfile.JetType == type);
		
		if(bUnlocked)
		{
			btnEqiup.Text = "Equip";
		}
		if(bEquipped)
		{
			btnEqiup.Deactivate();
			btnEqiup.Text = "Equipped";
		}
	}
	
	void onEquip()
	{
		if(bUnlocked)
		{
			PlayerProfile.JetType = type;
			btnEqiup.Deactivate();
			btnEqiup.Text = "Equipped";
			Messenger<JetType>.Invoke("JetEquipped", type);
		}
		else
		{
			if(PlayerProfile.Coins >= price)
			{
				MessageBox.Create(gameObject, "Cconfirm purchase!", "Are you sure you want to buy this item?", MessageBoxType.OK_CANCEL, 2);			
				// This flag tells OnMessageBoxOKClicked that OK confirms a purchase. The
				// not-enough-coins box leaves it false, so its OK does nothing.
				bConfirmingPurchase = true;
			}
			else
			{	
			   MessageBox.Create(gameObject, "Warning!", "Not enough coins to buy this item.", MessageBoxType.OK_CANCEL, 2);			
			}
		}
	}
	
	void OnEnable()
	{
		Messenger<JetType>.AddListener("JetEquipped", OnJetEquipped);
	}
	
	void OnDisable()
	{
		Messenger<JetType>.RemoveListener("JetEquipped", OnJetEquipped);
	}
	
	void OnMessageBoxOKClicked()
	{
		if(bConfirmingPurchase)
		{	
		   bConfirmingPurchase = false;
		   PlayerProfile.Coins -= price;
		   PlayerProfile.JetType = type;
		   PlayerProfile.UnlockJet(type);
		   bUnlocked = true;
		   btnEqiup.Deactivate();
		   btnEqiup.Text = "Equipped";
		   Messenger<bool>.Invoke("JetBought", true);
		   PlayerInfoBox.instance.UpdateCoins();
	    }
	}
	
	void OnMessageBoxCancelClicked()
	{
		
	}
	
	void OnJetEquipped(JetType type)
	{
		// The item that sent the broadcast ignores it; every other item goes back to Equip or Buy.
		if(this.type != type)
		{
			btnEqiup.Activate();
			if(bUnlocked)
				btnEqiup.Text = "Equip";
			else
				btnEqiup.Text = "Buy";
		}
	}
}
