/*
 * A credits popup spawned from a prefab; it takes its open and close behaviour from HUDBox and
 * only shifts its close button.
 */
using UnityEngine;

public class CreditsBox : HUDBox 
{	
	public static GameObject Create()
	{
	    return (GameObject)Instantiate(MenuResources.CreditsBox);
	}
	
	protected override void Initialise()
	{
		btnClose.transform.Translate(Utility.ScreenToWorldPoint(Utility.GetOffsetPos()));
	}
}
