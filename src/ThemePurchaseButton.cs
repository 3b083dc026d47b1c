/*
 * Purchase button that also locks its ThemePurchasePanel on click and unlocks it when the purchase
 * succeeds or fails, re-enabling its own Button after the base click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemePurchaseButton : PurchaseButton
{
	public	ThemePurchasePanel	themePurchasePanel;
	
	protected override void HandleButtonClick()
	{
		base.HandleButtonClick();
		
		themePurchasePanel.LockForTransaction();
		GetComponent<Button>().interactable = true;
	}

	protected override void HandleSuccessfulPurchase(int dotAmount)
	{
		base.HandleSuccessfulPurchase(dotAmount);
		
		themePurchasePanel.UnlockFromTransaction();
	}
	
	protected override void HandleFailedPurchase(string error)
	{
		base.HandleFailedPurchase(error);
	
		themePurchasePanel.UnlockFromTransaction();
	}
}
