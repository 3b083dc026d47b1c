/*
 * Checks that buying Endless Mode unlocks the mode, that one two-dot chain counts as 2 points, 1
 * move and 0 squares, that the Score button toggles a stats view that drops the board by 20, and
 * that the stats survive a fresh Boot.
 */
using UnityEngine;
using Xunit;

public class EndlessTests : GameTest
{
    [Fact]
    public void EndlessBehindThePurchaseCountsChainsIntoStatsKeptBetweenRuns()
    {
        SavePlayer(p => p.ApplyNonconsumablePurchase(PurchaseType.EndlessMode, 0));
        Play("Endless");
        Lay(DotType.Green, 0, 0, 0, 1);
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

        // Booting again reloads the player from saved data.
        Boot();
        Assert.Equal(2, Player.EndlessScore);
    }
}
