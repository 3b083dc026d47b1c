/*
 * Registers a builder for the main menu scene that creates its canvas and wires each component's
 * fields in code. Modes and Explanations are parallel arrays: entry i gives one mode's tab,
 * explanation panel and text. The endless mode's wiring takes the panel at index 2, so the order
 * of Modes is load-bearing.
 */
using UnityEngine;

// The main menu: the mode tabs with an explanation panel and play button per mode, the endless
// mode's purchase and restore panels, the dot balance, and the ways to the other screens.
public static class MainMenuScene
{
    /// <summary>
    /// Entries must stay in step with Explanations, and Endless must stay third, because panels[2]
    /// is treated as the endless panel below.
    /// </summary>
    private static readonly GameMode[] Modes = { GameMode.Timed, GameMode.Moves, GameMode.Endless };
    private static readonly string[] Explanations =
    {
        "Connect as many dots as you can in 60 seconds.",
        "Connect as many dots as you can in 30 moves.",
        "Play at your own pace: no clock and no move limit.",
    };

    public static void Register()
    {
        // Only hands Make over as the builder for this scene name; nothing is built at
        // registration.
        EngineHost.RegisterScene(ApplicationManager.MainMenuScene, Make);
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Main Menu");
        var menu = Build.Panel<TransitionPanel>(root, "Main Menu Panel", new Vector2(0, -Build.CanvasHeight));
        var m = menu.gameObject;
        Build.SoundButton(m, "Store Button", menu.OpenStore, "Store");
        Build.SoundButton(m, "Themes Button", menu.OpenThemes, "Themes");
        Build.SoundButton(m, "Trophies Button", menu.OpenChallenges, "Trophies");
        Build.SoundButton(m, "Challenges Button", menu.OpenChallenges, "Challenges");
        // No click listener is passed here; the AutoMatchButton component added to the button is
        // its only addition.
        Build.Add<AutoMatchButton>(Build.SoundButton(m, "Auto Match Button", null, "Auto Match").gameObject);
        var balance = Build.Text(m, "Dot Balance", "");
        // The label starts empty; the updater is given this text to write the balance into.
        Build.Add<DotsBankUIUpdater>(balance.gameObject).bankLabelText = balance;
        Build.Add<FrameRaterCounter>(Build.Text(m, "Frame Rate", "").gameObject);
        Build.Add<MusicBoxButton>(Build.Button(m, "Music Box Button 3").gameObject).numDots = 3;

        var tabs = Build.Add<CustomToggleGroup>(Build.Child(m, "Mode Tabs"));
        // Filled in Modes order, so tabs.toggles[i] and a panel with tabIndex i refer to the same
        // mode.
        tabs.toggles = new CustomToggle[Modes.Length];
        for (int i = 0; i < Modes.Length; i++)
        {
            string mode = Modes[i].ToString();
            var tab = Build.Add<ModeTabToggle>(Build.SoundButton(tabs.gameObject, mode + " Tab", null, mode).gameObject);
            // Only the first mode, Timed, starts selected.
            tab.startsOn = i == 0;
            tab.offColor = Color.grey;
            tab.symbol = Build.Image(tab.gameObject, mode + " Tab Symbol");
            tab.border = Build.Image(tab.gameObject, mode + " Tab Border");
            tabs.toggles[i] = tab;
        }

        var panels = new ModeExplanationPanel[Modes.Length];
        for (int i = 0; i < Modes.Length; i++)
        {
            string mode = Modes[i].ToString();
            // Each explanation panel is built at (CanvasWidth, 0), one canvas width to the right.
            var panel = panels[i] = Build.Panel<ModeExplanationPanel>(m, mode + " Panel", new Vector2(Build.CanvasWidth, 0));
            panel.gameMode = Modes[i];
            panel.modeTabs = tabs;
            panel.tabIndex = i;
            Build.Label(panel.gameObject, mode + " Explanation", Explanations[i]);
            Build.SoundButton(panel.gameObject, "Play " + mode + " Button", panel.OpenGame, "Play");
        }

        // The endless mode is sold: its play button shows the purchase panel until it is owned.
        OverlaidDialog offer;
        // offer receives the dialog inside the product panel, which is where the buy and restore
        // buttons are placed.
        var purchase = Build.ProductPanel(root, "Endless", "Unlock the endless mode.", out offer);
        var restoration = Build.RestorationPanel(root);
        var buy = Build.Purchase<PurchaseButton>(Build.SoundButton(offer.gameObject, "Buy Endless Button", null, null).gameObject, PurchaseType.EndlessMode, "Endless Price");
        // Hides the purchase panel first, then asks the restoration panel to restore.
        Build.SoundButton(offer.gameObject, "Restore Endless Button", () => { purchase.Hide(); restoration.TryRestore(); }, "Restore Purchases");
        purchase.purchaseButtons = new[] { buy };

        // Index 2 is Endless only because of the order in Modes.
        var endless = panels[2];
        endless.purchasePanel = purchase;
        var autoBegin = Build.Add<EndlessModeAutoBegin>(endless.gameObject);
        autoBegin.purchasePanel = purchase;
        autoBegin.restorationPanel = restoration;
        autoBegin.explanationPanel = endless;

        // The root is activated only after every field above has been wired.
        root.SetActive(true);
    }
}
