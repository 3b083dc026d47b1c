/*
 * Selects a colour theme and shows whether it is current and what it costs. A click applies the
 * theme if it is free or owned, while an unowned coin-priced theme opens the coin purchase
 * confirmation instead. When a PurchaseButton sits on the same object, a click here only applies
 * the theme once it is owned. The highlight and label refresh at Start and on settings or
 * player-data changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class ThemePickerButton : ButtonExtension
{
	public ThemeType	theme;
    public Image selectedBackground;
    public Image selectedBorder;
	public Text 		selectedLabel;
	public ThemePurchasePanel	purchasePanel;
	public PurchaseType purchaseType;
	public int			costCoins;
	
	/// <summary>
	/// Finds this button's ThemeInfo by type in the settings list, falling back to the first theme
	/// when none matches.
	/// </summary>
	private ThemeInfo	MyTheme
	{
		get
		{
			foreach (ThemeInfo theme in Singleton<SettingsManager>.Instance.themes)
			{
				if (theme.themeType == this.theme)
				{
					return theme;
				}
			}
			
			return Singleton<SettingsManager>.Instance.themes[0];
		}
	}
	
	
	
	private void Start()
	{
		Singleton<SettingsManager>.Instance.SettingsChanged += new SettingsManager.SettingsChangedHandler(UpdateBackgroundToCurrentTheme);
		Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged += new Player.PlayerDataChangedHandler(HandlePlayerDataChanged);
		UpdateBackgroundToCurrentTheme();
	}
	
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Unity's bool test skips unsubscribing when the settings singleton is null or destroyed.
		if (Singleton<SettingsManager>.Instance)
			Singleton<SettingsManager>.Instance.SettingsChanged -= new SettingsManager.SettingsChangedHandler(UpdateBackgroundToCurrentTheme);
		
		Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged -= new Player.PlayerDataChangedHandler(HandlePlayerDataChanged);
	}
	
	
	protected override void HandleButtonClick()
	{
		if(gameObject.GetComponent<PurchaseButton>() != null)
		{
			if(Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(Singleton<IAPManager>.Instance.PurchaseTypeForTheme(theme)) == true)
			{
				Singleton<SettingsManager>.Instance.CurrentThemeType = this.theme;
			}
		}
		else if (costCoins > 0)
		{
			if(Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(Singleton<IAPManager>.Instance.PurchaseTypeForTheme(theme)) == true)
			{
				Singleton<SettingsManager>.Instance.CurrentThemeType = this.theme;
			}
			else
			{
				purchasePanel.ShowConfirmPurchaseForCoins(MyTheme.themeName.ToUpper(), costCoins, theme, purchaseType);
			}
		}
		else
		{
			Singleton<SettingsManager>.Instance.CurrentThemeType = this.theme;
		}
	}
	
	
	private void HandlePlayerDataChanged(Player player)
	{
		UpdateBackgroundToCurrentTheme();
	}
	
	public void UpdateBackgroundToCurrentTheme()
	{
		bool enableSelectedBackground = Singleton<SettingsManager>.Instance.CurrentThemeType == this.theme;
        selectedBackground.enabled = enableSelectedBackground;
        selectedBorder.enabled = enableSelectedBackground;
		// On the selected button the ThemedText is switched off and the label is set to black;
		// when unselected, ThemedText is switched back on.
		selectedLabel.GetComponent<ThemedText>().enabled = !enableSelectedBackground;
		
		if (enableSelectedBackground)
		{
			selectedLabel.color = new Color(0,0,0);
		}
		
		string	localizedName = MyTheme.themeName.ToUpper();
		
		// Ownership uses the purchase type mapped from the theme, not the purchaseType field.
		if (Singleton<ApplicationManager>.Instance.CurrentPlayer != null
			&& !Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(Singleton<IAPManager>.Instance.PurchaseTypeForTheme(this.theme)))
		{
			string costString = StringExtensions.IntStringWithCommas(costCoins);
			// An unowned theme with neither a coin cost nor a PurchaseButton keeps its previous
			// label text.
			if (costCoins > 0)
			{
				selectedLabel.text = Localization.GetStringWithFormatting(localizedName + " — {0} dots", costString);
			}
			else if(gameObject.GetComponent<PurchaseButton>() != null)
			{
				// The price suffix is fixed text, not the store's localized price.
				selectedLabel.text = Localization.GetString(localizedName) + " - $1.99";
			}
		}
		else
		{
			selectedLabel.text = Localization.GetString(localizedName);
		}
	}
}
