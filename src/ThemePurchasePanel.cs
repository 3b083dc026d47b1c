/*
 * Overlaid dialog flow for buying a theme either with dots or through the store.
 * ShowConfirmPurchaseForCoins stores the cost and theme, fills the labels, shows dialog 0
 * (loading) and requests product data so the store price can appear. Success moves to dialog 1
 * (purchase), failure to dialog 2 (connection error). Paying with dots opens the dot bundle panel
 * when the balance is short, or else applies the purchase with the cost. Either kind of success
 * shows dialog 3, makes the theme current and plays the win sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Utility;

public class ThemePurchasePanel : OverlaidDialogPanel, ILockablePanel
{
    public Transform bankButtonTransform;
    public LocalizedText purchasePanelTitleText, purchasePanelDescriptionText;
    public Text purchasePanelBuyButtonText, purchasePanelHardBuyButtonText;
    public Button purchaseThemeButtonDots;
    public PurchaseButton purchaseThemeButtonHardCurrency;
    public PurchasePanel dotBundlePurchasePanel;
    public LocalizedText errorTitle, errorExplanationText;
    public GameObject buyButtonHard, buyButtonSoft;

    private OverlaidDialog loadingDialog, purchaseDialog, connectionErrorDialog, successDialog;
    /// <summary>
    /// Dot price of the theme on offer. Set on every ShowConfirmPurchaseForCoins call and compared
    /// with the balance in TryPurchaseWithCoins.
    /// </summary>
    private int costInCoins;
    private ThemeType themeType;

    protected override void Awake()
    {
        base.Awake();
        purchaseThemeButtonHardCurrency.PurchaseSucceededEvent += HandlePurchaseSuccess;
        purchaseThemeButtonHardCurrency.PurchaseFailedEvent += HandlePurchaseFailure;
        purchaseThemeButtonHardCurrency.AddToPanel(this);
        loadingDialog = dialogs[0];
        purchaseDialog = dialogs[1];
        connectionErrorDialog = dialogs[2];
        successDialog = dialogs[3];
    }

    public void ShowConfirmPurchaseForCoins(string title, int cost, ThemeType theme, PurchaseType purchase)
    {
        costInCoins = cost;
        themeType = theme;
        purchasePanelTitleText.localizedText = title;
        purchasePanelBuyButtonText.text = cost.IntStringWithCommas() + " dots";
        // Stays until product data succeeds and the hard-currency button refreshes its price
        // label.
        purchasePanelHardBuyButtonText.text = "...";
        purchaseThemeButtonHardCurrency.purchaseType = purchase;
        Show();
        Singleton<IAPManager>.Instance.RequestProductData(HandleRequestDataSuccess, HandleRequestDataFailure);
    }

    public void TryPurchaseWithCoins()
    {
        // Example: a balance of 500 against a cost of 1,200 opens the dot bundle purchase panel
        // and leaves this panel open. A balance of 1,200 or more buys the theme.
        if (Singleton<ApplicationManager>.Instance.CurrentPlayer.DotBalance < costInCoins)
        {
            dotBundlePurchasePanel.TryShowPurchasePanel();
        }
        else
        {
            PurchaseType purchaseForTheme = Singleton<IAPManager>.Instance.PurchaseTypeForTheme(themeType);
            Singleton<ApplicationManager>.Instance.CurrentPlayer.ApplyNonconsumablePurchase(purchaseForTheme, costInCoins);
            // Passing null reuses the store success path, which does not read its button argument.
            HandlePurchaseSuccess(null);
        }
    }

    public void LockForTransaction()
    {
        purchaseThemeButtonHardCurrency.Interactable = false;
        purchaseThemeButtonDots.interactable = false;

        purchaseDialog.exitButton.interactable = false;
    }

    public void UnlockFromTransaction()
    {
        purchaseThemeButtonHardCurrency.Interactable = true;
        purchaseThemeButtonDots.interactable = true;

        purchaseDialog.exitButton.interactable = true;
    }

    private void HandleRequestDataSuccess()
    {
        if (hiding)
        {
            return;
        }

        purchaseThemeButtonHardCurrency.UpdatePriceLabel();

        NextDialog();
    }

    private void HandleRequestDataFailure(string error)
    {
        if (hiding)
        {
            return;
        }

        LoggerUtil.BellavexLog($"Product data request failed. Error: {error}");
        errorTitle.localizedText = "Unable to Reach Store";
        errorExplanationText.localizedText = "Please check your connection and try again.";
        GoToDialog(connectionErrorDialog.IndexInPanel);
    }

    private void HandlePurchaseSuccess(PurchaseButton button)
    {
        // Success always moves to dialog 3 and makes the purchased theme the current one.
        GoToDialog(successDialog.IndexInPanel);
        Singleton<SettingsManager>.Instance.CurrentThemeType = themeType;
        Singleton<AudioManager>.Instance.PlaySound("Win");
    }

    private void HandlePurchaseFailure(PurchaseButton button, string error)
    {
        if (hiding)
        {
            return;
        }

        // Same split as the purchase panel: "Already Owned" suggests restoring, and anything else
        // is shown as a connection error.
        if(error.Contains("Already Owned"))
        {
            errorTitle.localizedText = "Already Owned";
            errorExplanationText.localizedText = "Restore your purchases in the store menu.";
        }
        else
        {
            errorTitle.localizedText = "Unable to Reach Store";
            errorExplanationText.localizedText = "Please check your connection and try again.";
        }

        GoToDialog(connectionErrorDialog.IndexInPanel);
    }
}
