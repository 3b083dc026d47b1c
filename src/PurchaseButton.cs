/*
 * Buys a product through the IAP manager and reflects ownership in its price label and
 * before/after object sets. Clicking an unowned product shows Buying..., locks the button and any
 * parent ILockablePanel, and starts the purchase. The success or failure callback then refreshes
 * the label, unlocks and raises the matching event. Owned designer mode instead switches to the
 * custom theme and opens customization; clicks on other owned products do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseButton : ButtonExtension
{
	public	PurchaseType			purchaseType;
	public	LocalizedText			priceText;
	public	GameObject 				discountDescription;
	public	GameObject[]			visibleBeforePurchase;
	public	GameObject[]			visibleAfterPurchase;
	public string PurchasedLabel;
	public TransitionPanel			panel;
	
	
	public delegate void PurchaseCompletedHandler(PurchaseButton button);
	public delegate void PurchaseFailedHandler(PurchaseButton button, string error);
	
	
	public event PurchaseCompletedHandler PurchaseSucceededEvent;
	public event PurchaseFailedHandler PurchaseFailedEvent;
	
	
	/// <summary>
	/// Set through AddToPanel; while it is null, only this button is locked during a transaction.
	/// </summary>
	private ILockablePanel			parentPanel;

	public bool Interactable
	{
		get { return button.interactable; }
		set { button.interactable = value; }
	}

	public void Start()
	{
		UpdatePriceLabel();
	}
	
	public void AddToPanel(ILockablePanel panel)
	{
		parentPanel = panel;
	}
	
	public virtual void UpdatePriceLabel()
	{
		var completed = false;

		if (Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(purchaseType))
		{
			completed = true;
			priceText.localizedText = PurchasedLabel;
		}
		else
		{
			string priceDescription = null;
			// The success flag is ignored, so the label shows whatever string comes back.
			Singleton<IAPManager>.Instance.LocalizedPriceDescriptionForPurchaseType(purchaseType, out priceDescription);
			priceText.text = priceDescription;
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
		if(Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(purchaseType))
		{
			// if the player already has the designer mode we will open it up without making another purchase
			if(purchaseType == PurchaseType.DesignerMode)
			{
				if(Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(purchaseType) == true)
				{
					if(panel != null)
					{
						Singleton<SettingsManager>.Instance.CurrentThemeType = ThemeType.Custom;
						panel.OpenCustomize();
					}
				}
			}
		}
		else
		{
			priceText.localizedText = "Buying...";
			LockPanel();
			
			Singleton<IAPManager>.Instance.PurchaseProduct(purchaseType, HandleSuccessfulPurchase, HandleFailedPurchase);
		}
	}
	
	
	protected virtual void HandleSuccessfulPurchase(int dotAmount)
	{
		LoggerUtil.BellavexLog("Successful purchase of: " + System.Enum.GetName(typeof(PurchaseType), purchaseType));
		
		// A positive amount is added to the dot balance; zero or less is passed on as a
		// nonconsumable purchase.
		if (dotAmount > 0)
		{
			Singleton<ApplicationManager>.Instance.CurrentPlayer.AdjustDotBalanceBy(dotAmount);
		}
		else
		{
			Singleton<ApplicationManager>.Instance.CurrentPlayer.ApplyNonconsumablePurchase(purchaseType, 0);
		}

		if(purchaseType == PurchaseType.DesignerMode)
		{
			if(Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(purchaseType) == true)
			{
				// After designer mode is bought, the five dot slots and the background slot are
				// seeded with starting colours under the same _r/_g/_b PlayerPrefs keys that
				// CustomColorObject reads. The custom theme is then loaded, selected and opened.
				// For example 201/255f stores about 0.788; the alpha argument is never stored.
				string[] customDots = {"dot1","dot2","dot3","dot4","dot5","customBackground"};
				foreach(string customDot in customDots)
				{
					// A name with no branch would store black, but every name in the list has one.
					Color color = new Color(0,0,0,1);
					if(customDot == "dot1")
					{
						color = new Color(201/255f,0,133/255f,255);
					}
					if(customDot == "dot2")
					{
						color = new Color(84/255f,138/255f,173/255f,255);
					}
					if(customDot == "dot3")
					{
						color = new Color(191/255f,101/255f,101/255f,255);
					}
					if(customDot == "dot4")
					{
						color = new Color(149/255f,196/255f,0,255);
					}
					if(customDot == "dot5")
					{
						color = new Color(1,1,1,255);
					}
					if(customDot == "customBackground")
					{
						color = new Color(58/255f,51/255f,50/255f,255);
					}
					PlayerPrefs.SetFloat(customDot + "_r", color.r);
					PlayerPrefs.SetFloat(customDot + "_g", color.g);
					PlayerPrefs.SetFloat(customDot + "_b", color.b);
				}
				Singleton<SettingsManager>.Instance.LoadCustomTheme();
				Singleton<SettingsManager>.Instance.CurrentThemeType = ThemeType.Custom;
				panel.OpenCustomize();
			}
		}
		
		UpdatePriceLabel();
		UnlockPanel();
		
		if (PurchaseSucceededEvent != null)
		{
			PurchaseSucceededEvent(this);
		}
	}
	
	
	protected virtual void HandleFailedPurchase(string error)
	{
		LoggerUtil.BellavexLog("Failed purchase. Error: " + error);
		
		UpdatePriceLabel();
		UnlockPanel();
		
		// A user cancel still refreshes and unlocks but raises no failure event.
		if (error.Equals("Purchase Cancelled"))
			return;
		
		if (PurchaseFailedEvent != null)
		{
			PurchaseFailedEvent(this, error);
		}
	}
	
	
	private void LockPanel()
	{
		// Disabling the Button first stops further clicks until UnlockPanel re-enables it.
		Interactable = false;
		
		if(parentPanel != null)
		{
			parentPanel.LockForTransaction();
		}
	}
	
	
	private void UnlockPanel()
	{
		Interactable = true;
		
		if(parentPanel != null)
		{
			parentPanel.UnlockFromTransaction();
		}
	}
}
