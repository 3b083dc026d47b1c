/*
 * Store button for one-time purchases that either opens the purchase panel or, for owned designer
 * mode, switches to the custom theme and opens customization. Its label, interactable state and
 * before/after object sets follow ownership. They are refreshed at Start and whenever player data
 * changes, and OnDestroy removes that subscription.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonconsummableShowPurchasePanelButton : ButtonExtension
{
	public StorePurchasePanel storePurchasePanel;
	public PurchasePanel purchasePanel;
	public PurchaseType purchaseType;
	public LocalizedText	buttonText;
	public GameObject[] visibleBeforePurchase;
	public GameObject[] visibleAfterPurchase;
	
	public void Start()
	{
		UpdateAppearance();
		Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged += new Player.PlayerDataChangedHandler(HandlePlayerUpdated);
		
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Removing a newly created delegate works because delegate equality compares target and
		// method.
		Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged -= new Player.PlayerDataChangedHandler(HandlePlayerUpdated);
	}
	
	
	public virtual void UpdateAppearance()
	{
		string priceString = null;
		
		// Stays false for purchase types other than DotDoubler and DesignerMode, so for those the
		// label and interactable state are untouched and the before-purchase objects are shown.
		bool completed = false;
		
		if(purchaseType == PurchaseType.DotDoubler)
		{
			if(Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(purchaseType) == true)
			{
				buttonText.localizedText = "Enabled";
				completed = true;
				// An owned doubler becomes non-interactable, whereas owned designer mode keeps its
				// current interactable state so clicks reach the customize branch.
				button.interactable = false;
			}
			else if(Singleton<IAPManager>.Instance.LocalizedPriceDescriptionForPurchaseType(purchaseType, out priceString) == true)
			{
				// When the store returns a price, that string is shown as is; otherwise the
				// localized Purchase fallback is used.
				buttonText.text = priceString;
				button.interactable = true;
			}
			else
			{
				buttonText.localizedText = "Purchase";
				button.interactable = true;
			}
		}
		else if(purchaseType == PurchaseType.DesignerMode)
		{
			if(Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(purchaseType) == true)
			{
				buttonText.localizedText = "Design";
				completed = true;
			}
			else if(Singleton<IAPManager>.Instance.LocalizedPriceDescriptionForPurchaseType(purchaseType, out priceString) == true)
			{
				buttonText.text = priceString;
				button.interactable = true;
			}
			else
			{
				buttonText.localizedText = "Purchase";
				button.interactable = true;
			}
		}

		foreach (GameObject go in visibleBeforePurchase)
		{
			go.SetActive(!completed);
		}
		
		foreach (GameObject go in visibleAfterPurchase)
		{
			go.SetActive(completed);
		}
	}

	protected override void HandleButtonClick()
	{
		if(purchaseType == PurchaseType.DesignerMode)
		{
			if(Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(purchaseType) == true)
			{
				// Without storePurchasePanel, a click on owned designer mode does nothing.
				if(storePurchasePanel != null)
				{
					Singleton<SettingsManager>.Instance.CurrentThemeType = ThemeType.Custom;
					storePurchasePanel.OpenCustomize();
				}
			}
			else
			{
				purchasePanel.TryShowPurchasePanel();
			}
		}
		else
		{
			purchasePanel.TryShowPurchasePanel();
		}
		
	}

	private void HandlePlayerUpdated(Player player)
	{
		UpdateAppearance();
	}
}
