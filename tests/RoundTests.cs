/*
 * Tests a round from start to end: chains clear dots, and the dots above fall with refills at the
 * top. Diagonal and mixed-colour drags are refused. A square clears its colour and what it
 * encloses. A board with no move is rearranged. Moves and Timed rounds end in the postgame scene
 * with the score saved. The board border's position is checked against the UI insets.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void MovesRoundPlaysOutToPostgameSavingRoundAndHighScore()
    {
        Play("Moves");
        Lay(DotType.Blue, 0, 0, 1, 0);
        Run("drag 0,0 1,0");
        Assert.Contains("Score Value: 2", Screen());
        Assert.Contains("Resource Value: 29", Screen());
        // The first chain and these 28 use 29 of the 30 moves, leaving 1.
        for (int i = 0; i < 28; i++)
        {
            Lay(DotType.Blue, 0, 0, 1, 0);
            Run("drag 0,0 1,0");
        }
        Assert.Contains("Resource Value: 1", Screen());
        Lay(DotType.Blue, 0, 0, 1, 0);
        Run("drag 0,0 1,0");

        // The 30th two-dot chain ends the round with 30 × 2 = 60 points.
        Assert.Equal(ApplicationManager.PostgameScene, Application.loadedLevelName);
        RoundData round = Singleton<ApplicationManager>.Instance.LastRoundData;
        Assert.Equal((60, 0), (round.score, round.resourceLeft));
        // Loading a fresh player shows that the high score was written to the save.
        Assert.Equal(60, Player.Load().HighscoreForGameMode(GameMode.Moves));
        var trophies = Singleton<TrophiesManager>.Instance;
        string screen = Screen();
        Assert.Contains("Last Score: 60", screen);
        Assert.Contains("Best Score: 60", screen);
        Assert.Contains("Trophies Earned: " + trophies.EarnedTrophies.Length + "/" + trophies.AllTrophies.Length, screen);
    }

    [Fact]
    public void TheBoardBorderRunsFromBelowTheTopBarToAboveThePowerupButtons()
    {
        Play("Moves");
        BoardBorder border = Board.Instance.BoardBorder;
        border.SetBorderToFull();
        host.Frames(1);
        // vectorLines is private, so it is read through reflection.
        var lines = (Vectrosity.VectorLine[])typeof(BoardBorder).GetField("vectorLines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(border);
        // Half the line width sets the line's centre in from the inset, so its outer edge touches
        // the bar.
        float edge = lines[0].lineWidth / 2;
        Assert.Equal(UnityEngine.Screen.height - GameUIPanel.Instance.TopInset - edge, lines[0].points2[0].y);
        Assert.Equal(GameUIPanel.Instance.BottomInset + edge, lines[2].points2[0].y);
    }

    [Fact]
    public void TimedClockCountsDownAndEndsTheRound()
    {
        Play("Timed");
        Run("wait 5");
        Assert.Contains("Resource Value: 55", Screen());
        Lay(DotType.Red, 2, 2, 2, 3);
        // 5 + 55 seconds use up the 60-second clock.
        Run("drag 2,2 2,3", "wait 55");
        Assert.Equal(ApplicationManager.PostgameScene, Application.loadedLevelName);
        Assert.Contains("Best Score: 2", Screen());
    }

    [Fact]
    public void ChainClearsColumnFallsAndRefills()
    {
        Play("Moves");
        Lay(DotType.Green, 2, 0, 2, 1);
        Dot above = At(2, 2), beside = At(3, 0);
        var before = AllDots();
        Run("drag 2,0 2,1");
        // Rows 0 and 1 of column 2 are cleared, so the dot from row 2 falls to row 0 while column
        // 3 is untouched.
        Assert.Same(above, At(2, 0));
        Assert.Same(beside, At(3, 0));
        // The top two cells of the column hold new dots.
        Assert.DoesNotContain(At(2, 4), before);
        Assert.DoesNotContain(At(2, 5), before);
        Assert.Equal(2, Round.Score);
    }

    [Fact]
    public void DiagonalOrDifferentColourDotIsRefused()
    {
        Play("Moves");
        // 0,0 to 1,1 is diagonal, and 2,0 to 3,0 joins blue to red.
        Lay(DotType.Blue, 0, 0, 1, 1, 2, 0);
        Lay(DotType.Red, 3, 0);
        var before = AllDots();
        Run("drag 0,0 1,1", "drag 2,0 3,0");
        Assert.Equal(before, AllDots());
        Assert.Contains("Resource Value: 30", Screen());
        Assert.Contains("Score Value: 0", Screen());
    }

    [Fact]
    public void SquareClearsItsColourAndWhatItEncloses()
    {
        Play("Moves");
        // Other blues become yellow, so the only blues are the ones laid below.
        foreach (Dot dot in AllDots().Where(d => d.Type == DotType.Blue))
            dot.Type = DotType.Yellow;
        // Eight blues ring cell 2,2, and one more sits apart at 5,0.
        Lay(DotType.Blue, 1, 1, 2, 1, 3, 1, 3, 2, 3, 3, 2, 3, 1, 3, 1, 2, 5, 0);
        Lay(DotType.Red, 2, 2, 5, 5);
        Dot inside = At(2, 2), elsewhere = At(5, 0), other = At(5, 5);
        // The drag ends on its first dot to close the square.
        Run("drag 1,1 2,1 3,1 3,2 3,3 2,3 1,3 1,2 1,1");
        Assert.True(inside == null && elsewhere == null);
        Assert.False(other == null);
        // 10 points: 8 ring dots, the blue at 5,0 and the enclosed red at 2,2.
        Assert.Equal(10, Round.Score);
        Assert.Contains("Resource Value: 29", Screen());
    }

    [Fact]
    public void BoardWithNoMoveLeftIsReshuffled()
    {
        Play("Moves");
        for (int col = 0; col < 6; col++)
            for (int row = 0; row < 6; row++)
                At(col, row).Type = (col + row) % 2 == 0 ? DotType.Blue : DotType.Red;
        Assert.False(BoardValidator.CanMoveBeMade(Grid(), 6, 6));
        var before = AllDots();
        // No purple dot is on the board, so nothing is removed, yet the board is checked again and
        // rearranged.
        Board.Instance.RemoveAllDotsOfType(DotType.Purple);
        Assert.True(BoardValidator.CanMoveBeMade(Grid(), 6, 6));
        // Sorting both lists by hash compares them as sets: the same 36 dots remain, only moved.
        Assert.Equal(before.OrderBy(d => d.GetHashCode()), AllDots().OrderBy(d => d.GetHashCode()));
    }

    private static Dot[,] Grid()
    {
        // Indexed [col, row] for BoardValidator.
        var grid = new Dot[6, 6];
        for (int col = 0; col < 6; col++)
            for (int row = 0; row < 6; row++)
                grid[col, row] = At(col, row);
        return grid;
    }
}
