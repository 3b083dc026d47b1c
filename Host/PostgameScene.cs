using UnityEngine;

// The post-game screen: the round's score, the best score for the mode, the trophies earned, the
// buttons to play again and to the main menu, and the share button with the layout it shares.
public static class PostgameScene
{
    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.PostgameScene, Make);
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Postgame");
        var panel = Build.Add<PostgameScorePanel>(Build.Child(root, "Score Panel"));
        panel.lastScoreText = Build.Text(panel.gameObject, "Last Score", "");
        panel.bestScoreText = Build.Text(panel.gameObject, "Best Score", "");
        panel.trophiesAchievedText = Build.Text(panel.gameObject, "Trophies Earned", "");

        var buttons = Build.Child(root, "Postgame Buttons");
        var buttonsAnimator = Build.OnscreenAnimator(buttons, new Vector2(0, -300), new Vector2(0, -Build.CanvasHeight));
        Build.Button(buttons, "Play Again Button", () => Singleton<ApplicationManager>.Instance.LoadGame(Singleton<ApplicationManager>.Instance.CurrentGameMode), "Play Again");
        Build.Button(buttons, "Main Menu Button", Singleton<ApplicationManager>.Instance.LoadMainMenu, "Main Menu");

        // For the picture the buttons slide away, the share button shrinks without its label and
        // the caption comes in.
        var shareButton = Build.Button(root, "Share Button", null, "Share");
        var s = shareButton.gameObject;
        var share = Build.Add<ShareButton>(s);
        share.textToShare = "Can you beat my score?";
        share.urlToAppend = "https://game.example/play";
        share.confirmation = "Thanks for sharing!";
        share.what = "My score";
        var size = Build.Animate<UITransitionSizeAnimator>(s);
        size.startsOnscreen = true;
        size.onscreenSize = s.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 80);
        size.offscreenSize = Vector2.zero;
        var caption = Build.Label(root, "Share Caption", "My best round");
        var modifier = share.uiModifier = Build.Add<UIModifierForSharing>(s);
        modifier.positionAnimators = new[] { buttonsAnimator };
        modifier.sizeAnimators = new[] { size };
        modifier.animatorsToShow = new[] { Build.Animator<UITransitionPositionAnimator>(caption.gameObject, new Vector2(0, 400), new Vector2(0, Build.CanvasHeight)) };
        modifier.gameObjectsToHide = new[] { s.transform.Find("Share Button Label").gameObject };

        root.SetActive(true);
    }
}
