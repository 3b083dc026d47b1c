/*
 * Opens the game through the explanation panel as soon as a purchase completes on the purchase
 * panel or a restoration succeeds on the restoration panel. The subscriptions last only while this
 * component is enabled, so a disabled instance ignores both events.
 */
using UnityEngine;

public class EndlessModeAutoBegin : MonoBehaviour
{
    public PurchasePanel purchasePanel;
    public RestorationPanel restorationPanel;
    public ModeExplanationPanel explanationPanel;

    private void OnEnable()
    {
        purchasePanel.PurchaseCompleted += HandlePurchaseCompleted;
        restorationPanel.RestorationSucceeded += HandleRestorationSucceeded;
    }

    private void OnDisable()
    {
        purchasePanel.PurchaseCompleted -= HandlePurchaseCompleted;
        restorationPanel.RestorationSucceeded -= HandleRestorationSucceeded;
    }

    private void HandlePurchaseCompleted(object sender, System.EventArgs eventArgs)
    {
        explanationPanel.OpenGame();
    }

    private void HandleRestorationSucceeded()
    {
        explanationPanel.OpenGame();
    }
}
