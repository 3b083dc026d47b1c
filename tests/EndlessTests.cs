using UnityEngine;
using Xunit;

public class EndlessTests : GameTest
{
    [Fact]
    public void EndlessBehindThePurchaseCountsChainsIntoStatsKeptBetweenRuns()
    {
        Boot();
        Run("click Endless Tab", "click Play Endless Button", "wait 1");
        Assert.Equal(ApplicationManager.MainMenuScene, Application.loadedLevelName);
        Assert.Contains("Buy Endless Button", Screen());

        SavePlayer(p => p.ApplyNonconsumablePurchase(PurchaseType.EndlessMode, 0));
        Boot();
        Run("click Endless Tab", "click Play Endless Button");
        Board.Instance.DotAtPosition(0, 0).Type = DotType.Green;
        Board.Instance.DotAtPosition(0, 1).Type = DotType.Green;
        Run("drag 0,0 0,1");
        Assert.Equal((2, 1, 0), (Player.EndlessScore, Player.endlessMoves, Player.endlessSquaresMade));
        Assert.Contains("Score Value: 2", Screen());

        Run("click Score Button");
        string stats = Screen();
        Assert.Contains("Endless Score: 2", stats);
        Assert.Contains("Endless Moves: 1", stats);
        Assert.Contains("Endless Squares: 0", stats);
        var board = Board.Instance.GetComponent<RectTransform>();
        Assert.Equal(new Vector2(0, -20), board.anchoredPosition);
        Run("click Score Button");
        Assert.DoesNotContain("Endless Score", Screen());
        Assert.Equal(Vector2.zero, board.anchoredPosition);

        Boot();
        Assert.Equal(2, Player.EndlessScore);
    }
}
