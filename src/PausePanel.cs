/*
 * Shows the pause menu and swaps it for a powerup purchase panel, tracking in currentPowerUp which
 * powerup is on display, with -1 meaning none. ShowPowerupPurchase either opens or switches the
 * purchase panel, or, when the same powerup is asked for again, hands control back to GameUIPanel
 * to close the pause UI. The hide and disappear methods reset currentPowerUp so the next request
 * counts as fresh.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class PausePanel : LeftRightTransitionPanel
{
	public PausePurchasePanel purchasePanel;
	public GameUIPanel gameUIPanel;
	public UITransitionPositionAnimator bankButtonPositionAnimator;

	/// <summary>
	/// -1 while no purchase panel is showing; otherwise the powerup index last shown.
	/// </summary>
	private int currentPowerUp = -1;

	public void ShowPowerupPurchase(int powerup)
	{
		this.rectTransform.SetAsLastSibling();
		// Forcing Paused makes the TogglePauseUI call below take its unpause branch, which hides
		// this panel and the purchase panel.
		gameUIPanel.overrideStateToPause();
		GetComponent<UISwipeToClose>().allowSwipeToClose = false;
		purchasePanel.GetComponent<UISwipeToClose>().allowSwipeToClose = true;
		// A repeat request for the powerup already showing closes everything instead of reloading
		// the same content.
		if (currentPowerUp == powerup) {
			gameUIPanel.TogglePauseUI();
			gameUIPanel.ShowTopbar();
			bankButtonPositionAnimator.AnimateDisappear(0.0f);
		} else {
			// We're already showing, do a minimalist version of things
			AnimatePanelDisappearLeft();
			gameUIPanel.HideTopbar();
			gameUIPanel.statsPanel.AnimatePanelDisappear();
			purchasePanel.AnimatePanelDisappear(() => {
				purchasePanel.ConfigureForPowerupType ((PowerupType)powerup);
				purchasePanel.AnimatePanelAppear ();
				purchasePanel.transform.SetAsLastSibling ();
			});
			purchasePanel.transform.SetAsLastSibling();

			// We just got here fresh, show the bank button
			if (currentPowerUp == -1)
			{
				bankButtonPositionAnimator.AnimateAppear(0.0f);
			}
			// Update current powerupType
			currentPowerUp = powerup;
		}
	}

	public void HidePowerupPurchaseFromPurchasePanel()
	{
		ShowPowerupPurchase(currentPowerUp);
	}

	public void HidePowerupPurchase(bool showPause = true)
	{
		GetComponent<UISwipeToClose>().allowSwipeToClose = true;
		purchasePanel.GetComponent<UISwipeToClose>().allowSwipeToClose = false;
		if (showPause) AnimatePanelAppear();
		gameUIPanel.ShowTopbar();
		bankButtonPositionAnimator.AnimateDisappear(0.0f);
		currentPowerUp = -1;
	}

	public override void AnimatePanelDisappear(System.Action completion)
	{
		base.AnimatePanelDisappear(completion);
		purchasePanel.AnimatePanelDisappear();

	}

	public override void AnimatePanelDisappearRight(System.Action completion = null)
	{
		base.AnimatePanelDisappear(completion);
		purchasePanel.AnimatePanelDisappear();
		currentPowerUp = -1;
	}

	public void AnimatePanelDisappearRightImmediate()
	{
		base.PanelDisappearImmediately();
		purchasePanel.AnimatePanelDisappear();
		currentPowerUp = -1;
	}
}
