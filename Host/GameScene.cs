using UnityEngine;
using UnityEngine.UI;

// The round: the board with its connection line, border and picker overlay, the game state and
// background, and the game UI with its pause, purchase, settings and stats panels and the three
// powerup buttons.
public static class GameScene
{
    private static GameObject dotPrefab, dotOverlayPrefab;

    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.GameScene, Make);

        var dot = Build.Root("Dot");
        Build.Add<Image>(dot);
        Build.Add<Dot>(dot);
        dotPrefab = EngineHost.MakePrefab(dot);

        var overlay = Build.Root("Dot Overlay");
        Build.Add<DotOverlay>(overlay);
        dotOverlayPrefab = EngineHost.MakePrefab(overlay);

        var themed = Build.Root("Themed Image On Board");
        var image = Build.Add<ThemedImageOnBoard>(themed);
        image.image = Build.Add<Image>(themed);
        image.rect = themed.GetComponent<RectTransform>();
        Build.Animator<UITransitionPositionAnimator>(themed, Vector2.zero, Vector2.zero);
        EngineHost.RegisterResource("ThemedImageOnBoard", EngineHost.MakePrefab(themed));
    }

    // A panel that waits offscreen to be called up.
    private static T Hidden<T>(GameObject parent, string name) where T : TransitionPanel
    {
        var panel = Build.Panel<T>(parent, name, new Vector2(Build.CanvasWidth, 0));
        panel.appearOnStart = false;
        return panel;
    }

    private static void Make()
    {
        Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
        GameMode mode = Singleton<ApplicationManager>.Instance.CurrentGameMode;

        // The world: background, game state and the board at the origin.
        var world = Build.Root("Game");
        Build.Add<BackgroundColorManager>(Build.Child(world, "Background")).sceneCamera = camera;
        Build.Add<GameStateManager>(Build.Child(world, "Game State"));
        var board = Build.Add<Board>(Build.Child(world, "Board"));
        board.dotPrefab = dotPrefab;
        Build.OnscreenAnimator(board.gameObject, Vector2.zero, new Vector2(0, -20));
        board.connectionLine = Build.Add<DotConnectionLine>(Build.Child(world, "Connection Line"));
        board.connectionLine.sceneCamera = camera;
        board.connectionLine.lineWidthRatio = 0.02f;
        board.connectionLine.dotRadius = 0.04f;
        var borderObject = Build.Child(world, "Board Border");
        Build.Add<Tweener>(borderObject);
        var border = board.boardBorder = Build.Add<BoardBorder>(borderObject);
        border.maxDotProgress = 10;
        border.lineWidthRatio = 0.01f;
        border.lineAnimCurve = Build.Curve;
        border.lineAnimSpeed = 4f;
        board.dotPickerOverlay = Build.Add<DotPickerOverlay>(Build.Child(world, "Dot Picker Overlay"));
        board.dotPickerOverlay.dotOverlayPrefab = dotOverlayPrefab;

        // The game UI: the top bar, the messages over the board and the powerup buttons.
        var canvas = Build.CanvasRoot("Game UI");
        var ui = Build.Panel<GameUIPanel>(canvas, "Game UI Panel", new Vector2(0, -Build.CanvasHeight));
        var u = ui.gameObject;
        ui.canvas = canvas.GetComponent<Canvas>();
        float top = Build.CanvasHeight / 2f - 60;
        var topBar = Build.Child(u, "Top Bar");
        ui.topBarPositionAnimator = Build.OnscreenAnimator(topBar, new Vector2(0, top), new Vector2(0, top + 200));

        ui.resourceButton = Build.Button(topBar, "Resource Button", ui.UnhighlightResourceButton);
        var r = ui.resourceButton.gameObject;
        ui.resourceLabel = Build.Label(r, "Resource Label", "");
        ui.resourceValue = Build.Text(r, "Resource Value", "");
        ui.ResourceButtonOverlay = Build.Child(r, "Resource Button Overlay");
        ui.resourceButtonHighlightColor = new Color(1f, 0.8f, 0.2f);

        // GameUIPanel only switches the score and pause buttons off through their animators.
        // The board border keeps clear of the score button's height (100) at the top.
        var score = ui.topButtonExample = Build.Button(topBar, "Score Button", ui.TogglePauseUIFromScoreButton);
        ui.ScoreButtonPositionAnimator = Build.Add<UITransitionPositionAnimator>(score.gameObject);
        ui.scoreValue = Build.Text(score.gameObject, "Score Value", "");
        ui.UIPauseButtonLabel = Build.Label(score.gameObject, "Pause Label", "Pause");
        ui.ScoreButtonOverlay = Build.Child(score.gameObject, "Score Button Overlay");

        ui.PauseButtonPositionAnimator = Build.Add<UITransitionPositionAnimator>(Build.Button(topBar, "Pause Button", ui.TogglePauseUI).gameObject);

        // In a challenge the two players' buttons stand in for the score button.
        ui.player1Button = Build.Button(topBar, "Player 1 Button", ui.TogglePauseUIFromScoreButton);
        ui.player1ScoreValue = Build.Text(ui.player1Button.gameObject, "Player 1 Score", "");
        ui.player1AvatarDownloader = Build.Add<ImageDownloader>(Build.Image(ui.player1Button.gameObject, "Player 1 Avatar").gameObject);
        ui.player2Button = Build.Button(topBar, "Player 2 Button", ui.TogglePauseUIFromScoreButton);
        ui.player2ScoreValue = Build.Text(ui.player2Button.gameObject, "Player 2 Score", "");
        ui.player2AvatarDownloader = Build.Add<ImageDownloader>(Build.Image(ui.player2Button.gameObject, "Player 2 Avatar").gameObject);

        ui.topMessage = Build.Label(u, "Top Message", "");
        ui.topMessage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 350);
        Build.Add<Tweener>(ui.topMessage.gameObject);
        ui.bottomMessage = Build.Label(u, "Bottom Message", "");
        ui.bottomMessage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -350);
        Build.Add<Tweener>(ui.bottomMessage.gameObject);
        ui.messageDisplayDuration = 2f;
        ui.messagePosAnimCurve = Build.Curve;
        ui.messagePosAnimSpeed = 4f;

        var types = new[] { PowerupType.TimeStop, PowerupType.Shrinker, PowerupType.Expander };
        for (int i = 0; i < types.Length; i++)
        {
            // An endless round has no moves or clock to add to (GameUIPanel.TimeStop reads the round's resource).
            if (types[i] == PowerupType.TimeStop && mode == GameMode.Endless)
                continue;
            string name = types[i].ToString();
            PowerupInfo info = Singleton<PowerupManager>.Instance.GetPowerupInfo(types[i], mode);
            var button = Build.Button(u, name + " Button");
            var powerup = Build.Add<PowerupButton>(button.gameObject);
            powerup.powerupType = types[i];
            powerup.dotType = info.dotType;
            // Adding moves or stopping the clock is allowed once a round (outside Endless).
            powerup.useOnce = types[i] == PowerupType.TimeStop;
            powerup.disabledUnderlay = Build.Image(button.gameObject, name + " Underlay");
            powerup.iconText = Build.Text(button.gameObject, name + " Icon", info.icomoonCharacter);
            powerup.usesRemainingText = Build.Text(button.gameObject, name + " Count", "");
            // The board border keeps clear of its height.
            if (ui.bottomButtonExample == null)
            {
                ui.bottomButtonExample = button;
                button.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 120);
            }
        }

        // The pause panel, which leaves to the left for settings and the purchase view and to
        // the right when the round goes on.
        var p = Build.Child(canvas, "Pause Panel");
        var pause = ui.pausePanel = Build.Add<PausePanel>(p);
        var pauseAnimator = Build.Animator<UITransitionPositionAlternativeAnimator>(p, Vector2.zero, new Vector2(Build.CanvasWidth, 0));
        pauseAnimator.parentPanel = pause;
        pause.transitionAnimatorGroup = new UITransitionAnimatorGroup { transitionAnimators = new UITransitionAnimator[] { pauseAnimator } };
        pause.appearOnStart = false;
        pause.gameUIPanel = ui;
        ui.swipeToClosePausePanel = Build.SwipeToClose(pause, Build.Button(p, "Resume Button", ui.TogglePauseUI, "Resume"), false);
        // An endless game has no round to start again (GameUIPanel.Restart reads the round's resource).
        if (mode != GameMode.Endless)
            Build.Button(p, "Restart Button", ui.Restart, "Restart");
        Build.Button(p, "Exit Button", ui.ExitToMenu, "Exit");
        Build.Button(p, "Settings Button", ui.OpenSettings, "Settings");
        Build.Button(p, "Themes Button", ui.OpenThemes, "Themes");
        Build.Button(p, "In-Game Settings Button", ui.ToggleSettingsUI, "Quick Settings");

        // The purchase view of one powerup, and the bank button that opens the dot store.
        var buy = pause.purchasePanel = Hidden<PausePurchasePanel>(canvas, "Pause Purchase Panel");
        var b = buy.gameObject;
        buy.powerupNameText = Build.Label(b, "Powerup Name", "");
        buy.powerupSymbolText = Build.Text(b, "Powerup Symbol", "");
        buy.powerupDescriptionText = Build.Label(b, "Powerup Description", "");
        var buyButton = Build.Button(b, "Buy Powerup Button", buy.TryPurchasePowerup);
        buy.buyButtonText = Build.Label(buyButton.gameObject, "Buy Powerup Label", "");
        buy.plusFiveText = Build.Add<RisingFadingText>(Build.Text(b, "Plus Five", "+5").gameObject);
        var swipe = Build.SwipeToClose(buy, Build.Button(b, "Pause Purchase Back Button", pause.HidePowerupPurchaseFromPurchasePanel, "Back"), false);
        var bank = Build.Button(canvas, "Bank Button", buy.ShowDotBundlePurchaseUI);
        pause.bankButtonPositionAnimator = Build.Animator<UITransitionPositionAnimator>(bank.gameObject, new Vector2(0, top), new Vector2(0, top + 200));
        buy.dotCountText = Build.Text(bank.gameObject, "Dot Count", "");

        // The dot bundle store, for a short balance.
        var store = ui.purchasePanel = buy.dotBundlePurchasePanel = Build.DotBundlePanel(canvas);
        store.swipeToCloseController = swipe;

        // The in-game settings panel and the endless stats panel.
        var settings = ui.settingsPanel = Hidden<TransitionPanel>(canvas, "In-Game Settings Panel");
        ui.swipeToCloseSettingsPanel = Build.SwipeToClose(settings, Build.Button(settings.gameObject, "In-Game Settings Back Button", ui.ToggleSettingsUI, "Back"), false);
        var stats = ui.statsPanel = Hidden<EndlessStatsPanel>(canvas, "Stats Panel");
        stats.scoreText = Build.Text(stats.gameObject, "Endless Score", "");
        stats.movesText = Build.Text(stats.gameObject, "Endless Moves", "");
        stats.squaresText = Build.Text(stats.gameObject, "Endless Squares", "");
        Build.SwipeToClose(stats, Build.Button(stats.gameObject, "Stats Back Button", ui.ToggleStatsUI, "Back"), false);

        world.SetActive(true);
        canvas.SetActive(true);
    }
}
