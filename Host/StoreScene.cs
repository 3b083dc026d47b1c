using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// The store: the dot balance, the dot bundles, the endless mode, the dot doubler and the designer
// mode, restoring purchases, and a swipe from the left edge back to the main menu.
public static class StoreScene
{
    private static readonly PurchaseType[] Nonconsumables = { PurchaseType.DotDoubler, PurchaseType.DesignerMode };

    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.StoreScene, Make);
    }

    // A buy button for a product: "Buy TYPE Button" with its price label "TYPE Price"; onClick
    // (an inspector listener) runs before the purchase.
    private static PurchaseButton BuyButton(GameObject parent, PurchaseType type, UnityAction onClick)
    {
        return Build.Purchase<PurchaseButton>(Build.SoundButton(parent, "Buy " + type + " Button", onClick, null).gameObject, type, type + " Price");
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Store");
        var store = Build.Panel<StorePurchasePanel>(root, "Store Panel", new Vector2(Build.CanvasWidth, 0));
        var s = store.gameObject;
        var swipe = Build.SwipeToClose(store, Build.SoundButton(s, "Store Back Button", store.OpenMainMenu, "Back", false));
        var balance = Build.Text(s, "Dot Balance", "");
        Build.Add<DotsBankUIUpdater>(balance.gameObject).bankLabelText = balance;

        // The bundles and the endless mode are bought from the store screen: the panel shows over
        // it while the store answers. The non-consumables open the panel's offer first.
        OverlaidDialog offer;
        var purchase = Build.ProductPanel(root, "Store", "Unlock more of the game.", out offer);
        purchase.swipeToCloseController = swipe;
        var buttons = new List<PurchaseButton>();
        foreach (PurchaseType bundle in Build.Bundles)
        {
            var buy = BuyButton(s, bundle, purchase.Show);
            Build.Add<DotsBundleLabel>(Build.Label(buy.gameObject, bundle + " Size", "").gameObject).purchaseType = bundle;
            buttons.Add(buy);
        }
        // Once the endless mode is owned its button goes, and its price label, beside it, says so.
        var endless = BuyButton(s, PurchaseType.EndlessMode, purchase.Show);
        endless.priceText.transform.SetParent(s.transform, false);
        endless.visibleBeforePurchase = new[] { endless.gameObject };
        buttons.Add(endless);
        foreach (PurchaseType type in Nonconsumables)
        {
            var buy = BuyButton(offer.gameObject, type, null);
            buy.panel = store; // the designer opens from it once the designer mode is bought
            buttons.Add(buy);
            var show = Build.Add<NonconsummableShowPurchasePanelButton>(Build.SoundButton(s, type + " Button", null, null).gameObject);
            show.storePurchasePanel = store;
            show.purchasePanel = purchase;
            show.purchaseType = type;
            show.buttonText = Build.Label(show.gameObject, type + " Button Label", "");
            show.visibleBeforePurchase = show.visibleAfterPurchase = new GameObject[0];
        }
        purchase.purchaseButtons = buttons.ToArray();

        // An offer only some store builds carry; PurchasePanel hides it.
        Build.Child(s, "Free Dots Offer").tag = "ShowForAmazonFree";

        var restoration = Build.RestorationPanel(root);
        restoration.swipeToCloseController = swipe;
        Build.SoundButton(s, "Restore Button", restoration.TryRestore, "Restore Purchases");

        root.SetActive(true);
    }
}
