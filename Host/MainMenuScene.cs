using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The main menu: the mode tabs with an explanation panel and play button per mode, the endless
// mode's purchase and restore panels, the dot balance, and the ways to the other screens.
public static class MainMenuScene
{
    private static readonly string[] Modes = { "Timed", "Moves", "Endless" };
    private static readonly GameMode[] GameModes = { GameMode.Timed, GameMode.Moves, GameMode.Endless };
    private static readonly string[] Explanations =
    {
        "Connect as many dots as you can in 60 seconds.",
        "Connect as many dots as you can in 30 moves.",
        "Play at your own pace: no clock and no move limit.",
    };

    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.MainMenuScene, Make);
    }

    // A button that clicks (ButtonSounds), on pointer enter or, for back and close buttons, on click.
    public static Button SoundButton(GameObject parent, string name, UnityAction onClick, string label, bool soundOnEnter = true)
    {
        var button = Build.Button(parent, name, onClick, label);
        Build.Add<ButtonSounds>(button.gameObject).PlayEffectOnEnter = soundOnEnter;
        return button;
    }

    // An overlaid dialog panel with its overlay and its own swipe-to-close, off until shown.
    public static T DialogPanel<T>(GameObject parent, string name) where T : OverlaidDialogPanel
    {
        var go = Build.Child(parent, name);
        var panel = Build.Add<T>(go);
        panel.overlayImage = Build.Image(go, name + " Overlay");
        panel.swipeToClose = Build.Add<UISwipeToClose>(go);
        panel.swipeToClose.allowSwipeToClose = false;
        panel.swipeToClose.swipeableItems = new UITransitionAnimator[0];
        panel.swipeToClose.secondarySwipeableItems = new UITransitionAnimator[0];
        return panel;
    }

    // A dialog with a text (when given) and its exit button.
    public static OverlaidDialog Dialog(GameObject parent, string name, string text, string exitName, UnityAction exit, string exitLabel = "Close")
    {
        var go = Build.Child(parent, name);
        Build.Animator<UITransitionPositionAlternativeAnimator>(go, Vector2.zero, new Vector2(Screen.width, 0));
        var dialog = Build.Add<OverlaidDialog>(go);
        if (text != null)
            Build.Label(go, name + " Text", text);
        dialog.exitButton = SoundButton(go, exitName, exit, exitLabel, false);
        return dialog;
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Main Menu");
        var menu = Build.Panel<TransitionPanel>(root, "Main Menu Panel", new Vector2(0, -Screen.height));
        var m = menu.gameObject;
        SoundButton(m, "Store Button", menu.OpenStore, "Store");
        SoundButton(m, "Themes Button", menu.OpenThemes, "Themes");
        SoundButton(m, "Trophies Button", menu.OpenTrophies, "Trophies");
        SoundButton(m, "Challenges Button", menu.OpenChallenges, "Challenges");
        Build.Add<AutoMatchButton>(SoundButton(m, "Auto Match Button", null, "Auto Match").gameObject).transitionPanel = menu;
        var balance = Build.Text(m, "Dot Balance", "");
        Build.Add<DotsBankUIUpdater>(balance.gameObject).bankLabelText = balance;
        Build.Add<FrameRaterCounter>(Build.Text(m, "Frame Rate", "").gameObject);
        foreach (int dots in new[] { 3, 6 })
            Build.Add<MusicBoxButton>(Build.Button(m, "Music Box Button " + dots).gameObject).numDots = dots;

        var tabs = Build.Add<CustomToggleGroup>(Build.Child(m, "Mode Tabs"));
        tabs.toggles = new CustomToggle[Modes.Length];
        for (int i = 0; i < Modes.Length; i++)
        {
            var tab = Build.Add<ModeTabToggle>(SoundButton(tabs.gameObject, Modes[i] + " Tab", null, Modes[i]).gameObject);
            tab.startsOn = i == 0;
            tab.offColor = Color.grey;
            tab.symbol = Build.Image(tab.gameObject, Modes[i] + " Tab Symbol");
            tab.border = Build.Image(tab.gameObject, Modes[i] + " Tab Border");
            tabs.toggles[i] = tab;
        }

        var panels = new ModeExplanationPanel[Modes.Length];
        for (int i = 0; i < Modes.Length; i++)
        {
            var panel = panels[i] = Build.Panel<ModeExplanationPanel>(m, Modes[i] + " Panel", new Vector2(Screen.width, 0));
            panel.gameMode = GameModes[i];
            panel.modeTabs = tabs;
            panel.tabIndex = i;
            Build.Label(panel.gameObject, Modes[i] + " Explanation", Explanations[i]);
            SoundButton(panel.gameObject, "Play " + Modes[i] + " Button", panel.OpenGame, "Play");
        }

        // The endless mode is sold: its play button shows the purchase panel until it is owned.
        var purchase = DialogPanel<PurchasePanel>(root, "Endless Purchase Panel");
        var restoration = DialogPanel<RestorationPanel>(root, "Restoration Panel");
        var p = purchase.gameObject;
        var loading = Dialog(p, "Endless Loading Dialog", "Loading...", "Endless Loading Close Button", purchase.Hide);
        var offer = Dialog(p, "Endless Offer Dialog", "Unlock the endless mode.", "Endless Offer Close Button", purchase.Hide);
        var buy = Build.Add<PurchaseButton>(SoundButton(offer.gameObject, "Buy Endless Button", null, null).gameObject);
        buy.purchaseType = PurchaseType.EndlessMode;
        buy.priceText = Build.Label(buy.gameObject, "Endless Price", "");
        buy.PurchasedLabel = "Purchased";
        buy.visibleBeforePurchase = new GameObject[0];
        buy.visibleAfterPurchase = new GameObject[0];
        SoundButton(offer.gameObject, "Restore Endless Button", () => { purchase.Hide(); restoration.TryRestore(); }, "Restore Purchases");
        var error = Dialog(p, "Endless Error Dialog", null, "Endless Error Close Button", purchase.Hide);
        purchase.errorTitle = Build.Label(error.gameObject, "Endless Error Title", "");
        purchase.errorExplanationText = Build.Label(error.gameObject, "Endless Error Explanation", "");
        purchase.dialogs = new[] { loading, offer, error };
        purchase.purchaseButtons = new[] { buy };

        var r = restoration.gameObject;
        restoration.dialogs = new[]
        {
            Dialog(r, "Restoring Dialog", "Restoring purchases...", "Restoring Close Button", restoration.Hide),
            Dialog(r, "Restore Success Dialog", "Your purchases were restored.", "Restore Success Button", restoration.HideAfterSuccess, "Continue"),
            Dialog(r, "Restore Error Dialog", "Unable to Reach Store", "Restore Error Close Button", restoration.Hide),
        };
        restoration.errorExplanationText = Build.Label(restoration.dialogs[2].gameObject, "Restore Error Explanation", "Please check your connection and try again.");

        var endless = panels[2];
        endless.purchasePanel = purchase;
        var autoBegin = Build.Add<EndlessModeAutoBegin>(endless.gameObject);
        autoBegin.purchasePanel = purchase;
        autoBegin.restorationPanel = restoration;
        autoBegin.explanationPanel = endless;

        root.SetActive(true);
    }
}
