/*
 * Overlaid dialog flow for restoring earlier store purchases. TryRestore shows dialog 0 and asks
 * the store to restore. Each restored purchase type is applied to the current player at zero cost;
 * overall success moves to dialog 1 and failure to dialog 2. HideAfterSuccess closes the panel and
 * then raises RestorationSucceeded.
 */
using System;
using UnityEngine;

public class RestorationPanel : OverlaidDialogPanel
{
    public event Action RestorationSucceeded = () => { };

    public LocalizedText errorExplanationText;
    private OverlaidDialog restorationDialog, successDialog, connectionErrorDialog;

    protected override void Awake()
    {
        base.Awake();
        restorationDialog = dialogs[0];
        successDialog = dialogs[1];
        connectionErrorDialog = dialogs[2];
    }

    public void TryRestore()
    {
        Show();
        Singleton<IAPManager>.Instance.RestorePurchases(HandleSuccessfulRestoration, (purchaseType)=> { HandleRestoredPurchase(purchaseType); }, HandleFailedRestoration);
    }

    public void HideAfterSuccess()
    {
        Hide(RestorationSucceeded);
    }

    private void HandleRestoredPurchase(PurchaseType purchaseType)
    {
        LoggerUtil.BellavexLog("Successful restoration of: " + Enum.GetName(typeof(PurchaseType), purchaseType));

        // A cost of 0 grants the restored item without charging dots.
        Singleton<ApplicationManager>.Instance.CurrentPlayer.ApplyNonconsumablePurchase(purchaseType, 0);
    }

    private void HandleSuccessfulRestoration()
    {
        // Results that arrive after hiding began are ignored.
        if (hiding)
        {
            return;
        }

        NextDialog();
    }

    private void HandleFailedRestoration(string error)
    {
        if (hiding)
        {
            return;
        }

        LoggerUtil.BellavexLog("Failed restoration. Error: " + error);
        GoToDialog(connectionErrorDialog.IndexInPanel);
    }
}
