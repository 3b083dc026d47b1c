using UnityEngine;
using UnityEngine.Events;

// The store: the dot balance, the dot bundles, the dot doubler and the designer mode, restoring
// purchases, and a swipe from the left edge back to the main menu.
public static class StoreScene
{
    private static readonly PurchaseType[] Bundles = { PurchaseType.SmallDotBundle, PurchaseType.MediumDotBundle, PurchaseType.LargeDotBundle };
    private static readonly PurchaseType[] Nonconsumables = { PurchaseType.DotDoubler, PurchaseType.DesignerMode };

    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.StoreScene, Make);
    }

    // A buy button for a product: "Buy TYPE Button" with its price label "TYPE Price"; onClick
    // (an inspector listener) runs before the purchase.
    public static PurchaseButton BuyButton(GameObject parent, PurchaseType type, UnityAction onClick, TransitionPanel panel)
    {
        var buy = Build.Add<PurchaseButton>(MainMenuScene.SoundButton(parent, "Buy " + type + " Button", onClick, null).gameObject);
        buy.purchaseType = type;
        buy.priceText = Build.Label(buy.gameObject, type + " Price", "");
        buy.PurchasedLabel = "Purchased";
        buy.visibleBeforePurchase = new GameObject[0];
        buy.visibleAfterPurchase = new GameObject[0];
        buy.panel = panel;
        return buy;
    }

    // A product panel: [0] loading, [1] the offer (its buttons go on the returned dialog), [2] the
    // error with its title and explanation.
    public static PurchasePanel ProductPanel(GameObject parent, string name, string offerText, out OverlaidDialog offer)
    {
        var panel = MainMenuScene.DialogPanel<PurchasePanel>(parent, name + " Purchase Panel");
        var p = panel.gameObject;
        var loading = MainMenuScene.Dialog(p, name + " Loading Dialog", "Loading...", name + " Loading Close Button", panel.Hide);
        offer = MainMenuScene.Dialog(p, name + " Offer Dialog", offerText, name + " Offer Close Button", panel.Hide);
        var error = MainMenuScene.Dialog(p, name + " Error Dialog", null, name + " Error Close Button", panel.Hide);
        panel.errorTitle = Build.Label(error.gameObject, name + " Error Title", "");
        panel.errorExplanationText = Build.Label(error.gameObject, name + " Error Explanation", "");
        panel.dialogs = new[] { loading, offer, error };
        return panel;
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Store");
        var store = Build.Panel<StorePurchasePanel>(root, "Store Panel", new Vector2(Screen.width, 0));
        var s = store.gameObject;
        var back = MainMenuScene.SoundButton(s, "Store Back Button", store.OpenMainMenu, "Back", false);
        var swipe = store.swipeToCloseController = Build.Add<UISwipeToClose>(s);
        swipe.swipeableItems = store.transitionAnimatorGroup.transitionAnimators;
        swipe.secondarySwipeableItems = new UITransitionAnimator[0];
        swipe.backButton = back;
        var balance = Build.Text(s, "Dot Balance", "");
        Build.Add<DotsBankUIUpdater>(balance.gameObject).bankLabelText = balance;

        // The bundles are bought from the store screen: the panel shows over it while the store
        // answers. The non-consumables open the panel's offer first.
        OverlaidDialog offer;
        var purchase = ProductPanel(root, "Store", "Unlock more of the game.", out offer);
        purchase.swipeToCloseController = swipe;
        var buttons = new PurchaseButton[Bundles.Length + Nonconsumables.Length];
        for (int i = 0; i < Bundles.Length; i++)
        {
            buttons[i] = BuyButton(s, Bundles[i], purchase.Show, store);
            Build.Add<DotsBundleLabel>(Build.Label(buttons[i].gameObject, Bundles[i] + " Size", "").gameObject).purchaseType = Bundles[i];
        }
        for (int i = 0; i < Nonconsumables.Length; i++)
        {
            buttons[Bundles.Length + i] = BuyButton(offer.gameObject, Nonconsumables[i], null, store);
            var show = Build.Add<NonconsummableShowPurchasePanelButton>(MainMenuScene.SoundButton(s, Nonconsumables[i] + " Button", null, null).gameObject);
            show.storePurchasePanel = store;
            show.purchasePanel = purchase;
            show.purchaseType = Nonconsumables[i];
            show.buttonText = Build.Label(show.gameObject, Nonconsumables[i] + " Button Label", "");
            show.visibleBeforePurchase = new GameObject[0];
            show.visibleAfterPurchase = new GameObject[0];
        }
        purchase.purchaseButtons = buttons;

        // An offer only some store builds carry; PurchasePanel hides it.
        Build.Child(s, "Free Dots Offer").tag = "ShowForAmazonFree";

        var restoration = MainMenuScene.DialogPanel<RestorationPanel>(root, "Restoration Panel");
        restoration.swipeToCloseController = swipe;
        var r = restoration.gameObject;
        restoration.dialogs = new[]
        {
            MainMenuScene.Dialog(r, "Restoring Dialog", "Restoring purchases...", "Restoring Close Button", restoration.Hide),
            MainMenuScene.Dialog(r, "Restore Success Dialog", "Your purchases were restored.", "Restore Success Button", restoration.HideAfterSuccess, "Continue"),
            MainMenuScene.Dialog(r, "Restore Error Dialog", "Unable to Reach Store", "Restore Error Close Button", restoration.Hide),
        };
        restoration.errorExplanationText = Build.Label(restoration.dialogs[2].gameObject, "Restore Error Explanation", "Please check your connection and try again.");
        MainMenuScene.SoundButton(s, "Restore Button", restoration.TryRestore, "Restore Purchases");

        root.SetActive(true);
    }
}
