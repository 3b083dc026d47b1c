/*
 * Overlaid dialog flow for buying through the in-app store. TryShowPurchasePanel shows dialog 0
 * (loading) and requests product data. Success refreshes the button prices and moves on to dialog
 * 1 (purchase); failure jumps to dialog 2 (connection error). A purchase success hides the panel
 * and then raises PurchaseCompleted, while a failure shows the error dialog with a message chosen
 * from the error text. Lock and unlock toggle every purchase button and the purchase dialog's exit
 * button during a transaction.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PurchasePanel : OverlaidDialogPanel, ILockablePanel
{
    /// <summary>
    /// Starts with an empty handler, so raising it needs no null check.
    /// </summary>
    public event EventHandler PurchaseCompleted = (a, b) => { };

    public PurchaseButton[] purchaseButtons;
    public LocalizedText errorTitle, errorExplanationText;
    public LocalizedText discountText;
    public GameObject purchaseButton, restoreButton;

    private OverlaidDialog loadingDialog, purchaseDialog, connectionErrorDialog;

    protected override void Awake()
    {
        base.Awake();

        foreach (PurchaseButton purchaseButton in purchaseButtons)
        {
            purchaseButton.PurchaseSucceededEvent += HandlePurchaseSuccess;
            purchaseButton.PurchaseFailedEvent += HandlePurchaseFailure;
            purchaseButton.AddToPanel(this);
        }

        // Relies on the inspector order of dialogs: loading, purchase, connection error. Fewer
        // than three entries throws here.
        loadingDialog = dialogs[0];
        purchaseDialog = dialogs[1];
        connectionErrorDialog = dialogs[2];

    }

    public void Start()
    {
        base.Start();
        if (discountText != null)
        {
            discountText.localizedText = string.Empty;
        }

        // Objects tagged ShowForAmazonFree anywhere in the scene are hidden.
        GameObject[] freeBuyButtons = GameObject.FindGameObjectsWithTag("ShowForAmazonFree");

        foreach (GameObject btn in freeBuyButtons)
        {
            btn.SetActive(false);
        }

        // Need to disable all dialogs otherwise there would be flickering.
        foreach (OverlaidDialog dialog in dialogs)
        {
            dialog.gameObject.SetActive(false);
        }
    }

    protected void OnDestroy()
    {
        foreach (PurchaseButton purchaseButton in purchaseButtons)
        {
            purchaseButton.PurchaseSucceededEvent -= HandlePurchaseSuccess;
            purchaseButton.PurchaseFailedEvent -= HandlePurchaseFailure;
        }
    }

    public void TryShowPurchasePanel()
    {
        Show();
        Singleton<IAPManager>.Instance.RequestProductData(HandleRequestDataSuccess, HandleRequestDataFailure);
    }

    public void LockForTransaction()
    {
        foreach (PurchaseButton controller in purchaseButtons)
        {
            controller.Interactable = false;
        }

        purchaseDialog.exitButton.interactable = false;
    }

    public void UnlockFromTransaction()
    {
        foreach (PurchaseButton controller in purchaseButtons)
        {
            controller.Interactable = true;
        }

        purchaseDialog.exitButton.interactable = true;
    }

    private void HandleRequestDataSuccess()
    {
        // Results that arrive after the panel began hiding are dropped, so a closing panel does
        // not bring back a dialog.
        if (hiding)
        {
            return;
        }

        foreach (PurchaseButton controller in purchaseButtons)
        {
            controller.UpdatePriceLabel();
        }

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
        // PurchaseCompleted is raised only after the exit animation finishes, so listeners such as
        // EndlessModeAutoBegin act once the panel has closed.
        Hide(() =>
        {
            PurchaseCompleted(this, EventArgs.Empty);
        });
    }

    /// <summary>
    /// Raises PurchaseCompleted at once, without hiding the panel or contacting the store.
    /// </summary>
    public void CompletePurchaseForFree()
    {
        PurchaseCompleted(this, EventArgs.Empty);
    }
    private void HandlePurchaseFailure(PurchaseButton button, string error)
    {
        if (hiding)
        {
            return;
        }

        // An error containing "Already Owned" points the player to restoring purchases; every
        // other error reads as a connection problem.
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
