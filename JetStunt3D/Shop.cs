/*
 * Jet shop screen that pages through jets with the left and right buttons, wrapping at both ends.
 * Each jet's data comes from parallel tables indexed by curJet. DisableButton and EnableButton dim
 * or restore a button and can also relabel it.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
	
	GameObject objJet;
	/// <summary>
	/// curJet runs from 0 to maxJet inclusive, which gives five jets, one per entry in each table
	/// below.
	/// </summary>
	int curJet = 0;
	int maxJet = 4;
	
	public GameObject objPlaneLock;
	
	public UnityEngine.Transform SpawnPoint;
	
	public QuadButton btnLeft;
	public QuadButton btnRight;
	public QuadButton btnEquip;
	public QuadButton btnBuy;
	
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtPrice;
	public tk2dTextMesh txtSpeed;
	public tk2dTextMesh txtFuel;
	public tk2dTextMesh txtBank;
	
	int[] strPriceList = new int[]{800, 1000, 1200, 1500, 2500};
	string[] strSpeedList = new string[]{"Very Rough", "Rough", "Normal", "Smooth", "Super Smooth"};
	int[] lifeList = new int[]{2, 2, 3, 3, 4};
	string strMoney = string.Empty;

	// Use this for initialization
	void Start () {
		
		btnLeft.AddEventListener("onLeft");
		btnRight.AddEventListener("onRight");
		btnEquip.AddEventListener("onEquip");
		btnBuy.AddEventListener("onBuy");
		
		txtBank.text = strMoney;
		txtBank.Commit();
		
		CreateJet(curJet);
	}
	
	/// <summary>
	/// Stepping left from jet 0 wraps to maxJet (4); stepping right from 4 wraps back to 0.
	/// </summary>
	public void onLeft()
	{
		curJet--;
		
		if(curJet < 0)  { curJet = maxJet;	}
		
		CreateJet(curJet);
	}
	
	public void onRight()
	{
		curJet++;
		
		if(curJet > maxJet) { curJet = 0;	}
		
		CreateJet(curJet);
	}
	
	public void onEquip()
	{
		
	}
	
	public void onBuy()
	{
		
	}

	void CreateJet(int index)
	{

	}
	
	void DisableButton(QuadButton objButton, string strText = "")
	{
		// An empty strText keeps the button's current label.
		if(strText != string.Empty)
		{
			objButton.Text = strText;
		}
		
		// Dims the button to half grey at half alpha and turns off its collider; EnableButton
		// restores white at full alpha and turns the collider back on.
		objButton.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		objButton.collider.enabled = false;
		
	}
	
	void EnableButton(QuadButton objButton, string strText = "")
	{
		if(strText != string.Empty)
		{
			objButton.Text = strText;
		}
		
		objButton.renderer.material.color = new Color(1f, 1f, 1f, 1f);
		objButton.collider.enabled = true;
		
	}
}
