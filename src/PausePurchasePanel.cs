/*
 * Fills a purchase card for one powerup in the current game mode and buys five of it with the
 * player's dot balance, opening dot bundle purchase when the balance falls short. The displayed
 * balance is kept current through the player's PlayerDataChanged event, subscribed in Start and
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;


public class PausePurchasePanel : TransitionPanel
{
	public PurchasePanel dotBundlePurchasePanel;
	public Text dotCountText;
	public LocalizedText powerupNameText;
	public Image powerupBackgroundImage;
	public Text powerupSymbolText;
	public LocalizedText powerupDescriptionText;
	public LocalizedText buyButtonText;
	public RisingFadingText plusFiveText;

	private PowerupType currentPowerupType;


	protected override void Start()
	{
		base.Start();

		Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged += HandlePlayerDataChanged;
		// Called once directly so the balance shows before any change event fires.
		HandlePlayerDataChanged(Singleton<ApplicationManager>.Instance.CurrentPlayer);
	}

	void OnDestroy()
	{
		Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged -= HandlePlayerDataChanged;
	}

	// Call this when things need to be populated, like switching between powerups
	public void ConfigureForPowerupType (PowerupType powerupType)
	{
		GameMode gamemode = Singleton<ApplicationManager>.Instance.CurrentGameMode;

		var powerupInfo = Singleton<PowerupManager>.Instance.GetPowerupInfo(powerupType, gamemode);
		var dotBalance = Singleton<ApplicationManager>.Instance.CurrentPlayer.DotBalance;

		dotCountText.text = dotBalance.IntStringWithCommas();
		powerupNameText.localizedText = powerupInfo.name;
		powerupSymbolText.color = Singleton<SettingsManager>.Instance.DotColorForDotType(powerupInfo.dotType);
		powerupSymbolText.text = powerupInfo.icomoonCharacter;
		powerupDescriptionText.localizedText = powerupInfo.description;
		// The format fills in the count and the price, so a costForFive of 250 gives 5 for 250.
		buyButtonText.text = Localization.GetStringWithFormatting("{0} for {1}", "5", powerupInfo.costForFive.IntStringWithCommas());
		
		// TryPurchasePowerup prices and buys whatever type is stored here, so this must be called
		// before it.
		currentPowerupType = powerupType;
		
	}

	public void TryPurchasePowerup()
	{
		GameMode gamemode = Singleton<ApplicationManager>.Instance.CurrentGameMode;
		var powerupInfo = Singleton<PowerupManager>.Instance.GetPowerupInfo(currentPowerupType, gamemode);
		
		// A balance equal to the cost is enough: with 250 dots and a cost of 250 the purchase goes
		// ahead, with 249 the bundle panel opens instead.
		if (Singleton<ApplicationManager>.Instance.CurrentPlayer.DotBalance < powerupInfo.costForFive)
		{
			ShowDotBundlePurchaseUI();
		}
		else
		{
			Singleton<ApplicationManager>.Instance.CurrentPlayer.PurchasePowerupsWithDots(currentPowerupType, 5, powerupInfo.costForFive);

			// Badges
			if (GameStateManager.Instance != null) {
				GameStateManager.Instance.boughtPowerupsThisRound = true;
			}

			Singleton<AudioManager>.Instance.PlaySound("Win");
			plusFiveText.AnimateRise();

		}
	}

	public void ShowDotBundlePurchaseUI()
	{
		dotBundlePurchasePanel.TryShowPurchasePanel();
	}


	// Event handling
	private void HandlePlayerDataChanged(Player player)
	{
		var dotBalance = Singleton<ApplicationManager>.Instance.CurrentPlayer.DotBalance;
		dotCountText.text = dotBalance.IntStringWithCommas();
	}
}
