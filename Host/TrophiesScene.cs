using UnityEngine;
using UnityEngine.UI;

// Trophies and challenges on one panel, "Trophies Panel": the trophy list with the detail of a
// tapped trophy (a swipe from the left edge closes it), and the challenges from the server under
// the player's avatar; tapping a challenge plays it.
public static class TrophiesScene
{
    private static GameObject trophyCellPrefab, challengeCellPrefab;

    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.TrophiesScene, Make);

        var trophy = Build.Root("Trophy Cell");
        var cell = Build.Add<TrophyCell>(trophy);
        cell.trophyNameText = Build.Label(trophy, "Trophy Name", "");
        cell.trophyTriggerDescriptionText = Build.Label(trophy, "Trophy Description", "");
        cell.trophyFontImage = Build.Text(trophy, "Trophy Glyph", "");
        cell.trophyImage = Build.Image(trophy, "Trophy Image");
        cell.trophyImage.enabled = false;
        Build.Add<TrophyCellButton>(trophy).cell = cell;
        trophyCellPrefab = EngineHost.MakePrefab(trophy);

        var challenge = Build.Root("Challenge Cell");
        var challengeCell = Build.Add<ChallengeCell>(challenge);
        Build.Add<Button>(challenge).onClick.AddListener(challengeCell.OpenChallenge);
        challengeCell.nameText = Build.Label(challenge, "Challenge Name", "");
        challengeCell.statusText = Build.Label(challenge, "Challenge Status", "");
        challengeCell.gameModeIcon = Build.Text(challenge, "Challenge Mode", "");
        challengeCell.ring = Build.Image(challenge, "Challenge Ring");
        challengeCell.imageDownloader = Build.Add<ImageDownloader>(Build.Image(challenge, "Challenge Avatar").gameObject);
        challengeCellPrefab = EngineHost.MakePrefab(challenge);
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Trophies");
        var trophies = Build.Panel<TrophiesPanel>(root, "Trophies Panel", new Vector2(Build.CanvasWidth, 0));
        var t = trophies.gameObject;
        Build.SoundButton(t, "Trophies Back Button", trophies.OpenMainMenu, "Back", false);

        var list = Build.Add<TrophyScrollRectContent>(Build.Child(t, "Trophy List"));
        list.parent = list.GetComponent<RectTransform>();
        list.prefab = trophyCellPrefab;

        // The challenges: hidden until the server's answer has added their cells.
        var avatar = Build.Add<ImageDownloader>(Build.Image(t, "Player Avatar").gameObject);
        var challengeList = Build.Child(t, "Challenge List");
        var challenges = Build.Add<ChallengesScrollRectContent>(challengeList);
        challenges.parent = challengeList.GetComponent<RectTransform>();
        challenges.prefab = challengeCellPrefab;
        challenges.currentPlayerAvatarImageDownloader = avatar;
        challenges.scrollRectTransitionAnimator = Build.Animator<UITransitionPositionAlternativeAnimator>(challengeList, Vector2.zero, new Vector2(0, -Build.CanvasHeight));

        // The detail slides in over the list; its swipe (the scene's only one, which a cell's
        // button retargets) slides it away and clicks its close button.
        var detail = trophies.detailPanel = Build.Add<TrophyDetailPanel>(Build.Child(t, "Trophy Detail"));
        var dt = detail.gameObject;
        var detailAnimator = Build.Animator<UITransitionPositionAnimator>(dt, Vector2.zero, new Vector2(Build.CanvasWidth, 0));
        detail.trophyImageBackground = Build.Image(dt, "Trophy Detail Background");
        detail.trophyNameText = Build.Label(dt, "Trophy Detail Name", "");
        detail.trophyTextIcon = Build.Text(dt, "Trophy Detail Glyph", "");
        detail.trophyTriggerDescriptionText = Build.Label(dt, "Trophy Detail Description", "");
        detail.dotBonusText = Build.Label(dt, "Trophy Detail Bonus", "");
        var swipe = Build.Add<UISwipeToClose>(dt);
        swipe.swipeableItems = new UITransitionAnimator[] { detailAnimator };
        swipe.backButton = Build.SoundButton(dt, "Trophy Detail Close Button", () => detailAnimator.AnimateDisappear(), "Close", false);

        root.SetActive(true);
    }
}
