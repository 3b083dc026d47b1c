/*
 * Tests the three powerups and buying more. TimeStop adds five moves or holds the clock, and works
 * once per game. Shrinker removes one tapped dot. Expander removes every dot of the tapped colour.
 * With none left, the purchase panel spends dots or opens the dot store. Each powerup starts with
 * three.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerupTests : GameTest
{
    /// <summary>
    /// The armed Shrinker shows one overlay per dot, 36 on the 6×6 board.
    /// </summary>
    private static int Overlays { get { return Object.FindObjectsOfType<DotOverlay>().Length; } }

    // Every dot Blue but the given cells, which are Red.
    private static Dot[] LayRedAmongBlue(params int[] cells)
    {
        foreach (Dot dot in AllDots())
            dot.Type = DotType.Blue;
        Lay(DotType.Red, cells);
        // Turns the (col, row) pairs back into the red dots, e.g. (0,0, 3,2, 5,5) gives three
        // dots.
        return Enumerable.Range(0, cells.Length / 2).Select(i => At(cells[2 * i], cells[2 * i + 1])).ToArray();
    }

    [Fact]
    public void TimeStopAddsFiveMovesOnceAGame()
    {
        Play("Moves");
        Assert.Contains("TimeStop Count: 3\nShrinker Icon: s\nShrinker Count: 3\nExpander Icon: e\nExpander Count: 3", Screen());

        var used = Run("click TimeStop Button");
        // Skip(1) drops the echoed command line.
        Assert.Equal(new[] { "trophy earned: Frozen in Time", "sound: TimeStop" }, used.Skip(1));
        string screen = Screen();
        // 35 is the 30 starting moves plus 5.
        Assert.Contains("Resource Value: 35", screen);
        Assert.Contains("Top Message: Added 5 more moves.", screen);
        Assert.Contains("TimeStop Count: 2", screen);
        Assert.Equal(GameUIPanel.Instance.resourceButtonHighlightColor, Find<Button>("Resource Button").colors.normalColor);
        Assert.True(Find<Image>("TimeStop Underlay").enabled);

        // The second use prints only its echo: no trophy and no sound.
        Assert.Single(Run("click TimeStop Button"));
        screen = Screen();
        Assert.Contains("Top Message: Can only be used once a game.", screen);
        Assert.Contains("Resource Value: 35", screen);
        Assert.Equal(2, Player.PowerupsLeft(PowerupType.TimeStop));
    }

    [Fact]
    public void TimeStopHoldsTheClockInATimedRound()
    {
        Play("Timed");
        Run("wait 1", "click TimeStop Button");
        Assert.Contains("Top Message: Time stopped for 5 seconds.", Screen());
        Run("wait 4.3");
        // After 4.3 s of the 5-second hold the clock still reads 59; 1.5 s later it has dropped
        // one more second.
        Assert.Equal(59, Round.ResourceLeft);
        Run("wait 1.5");
        Assert.Equal(58, Round.ResourceLeft);
    }

    [Fact]
    public void ShrinkerRemovesExactlyTheTappedDot()
    {
        Play("Moves");
        Dot red = LayRedAmongBlue(2, 0)[0];
        Dot above = At(2, 1);
        // Every other dot is blue, so only the red one can be the removed dot.
        var blues = AllDots().Where(d => d != red).ToList();

        Run("click Shrinker Button");
        Assert.Equal(36, Overlays);
        // A second click disarms the Shrinker without using it, so the count stays 3.
        Run("click Shrinker Button");
        Assert.Equal(0, Overlays);
        // Dots compare through the engine's Object equality, so a destroyed dot reads as null at
        // 675.
        Assert.True(red != null);
        Assert.Equal(3, Player.PowerupsLeft(PowerupType.Shrinker));

        Run("click Shrinker Button");
        Assert.Equal(new[] { "trophy earned: Shrink Ray", "sound: Shrinker" }, Run("tap 2,0").Skip(1));
        Assert.True(red == null);
        Assert.All(blues, d => Assert.True(d != null));
        // The dot above falls into the emptied cell.
        Assert.Same(above, At(2, 0));
        Assert.Equal(0, Overlays);
        // Removing one dot scores 1 and uses no move.
        Assert.Equal((1, 30), (Round.Score, Round.ResourceLeft));
        Assert.Equal(2, Player.PowerupsLeft(PowerupType.Shrinker));
        Assert.Contains("Shrinker Count: 2", Screen());
    }

    [Fact]
    public void ExpanderRemovesEveryDotOfTheTappedColour()
    {
        Play("Moves");
        // The three reds lie far apart, so removing them needs no chain.
        Dot[] reds = LayRedAmongBlue(0, 0, 3, 2, 5, 5);
        var blues = AllDots().Where(d => !reds.Contains(d)).ToList();

        Run("click Expander Button", "tap 3,2");
        Assert.All(reds, d => Assert.True(d == null));
        Assert.All(blues, d => Assert.True(d != null));
        // One point per removed red.
        Assert.Equal(3, Round.Score);
        Assert.Equal(2, Player.PowerupsLeft(PowerupType.Expander));
        Assert.Contains("Big Bang", Player.TrophySet.Select(t => t.name));
    }

    [Fact]
    public void BuyingFiveSpendsTheCostAndTooFewDotsOpensTheStore()
    {
        // No Expanders and 300 dots, enough for one 200-dot bundle.
        SavePlayer(p =>
        {
            for (int i = 0; i < 3; i++)
                p.UsePowerupOnce(PowerupType.Expander);
            p.AdjustDotBalanceBy(300);
        });
        Play("Moves");

        Run("click Expander Button");
        string screen = Screen();
        Assert.Contains("Powerup Name: Expander", screen);
        Assert.Contains("Buy Powerup Label: 5 for 200", screen);
        Assert.Contains("Dot Count: 300", screen);
        Assert.True(Round.IsPaused);

        Assert.Contains("sound: Win", Run("click Buy Powerup Button"));
        // 300 − 200 leaves 100, and the bundle gives 5 Expanders.
        Assert.Equal((100, 5), (Player.DotBalance, Player.PowerupsLeft(PowerupType.Expander)));
        Assert.True(Round.boughtPowerupsThisRound);
        screen = Screen();
        Assert.Contains("Expander Count: 5", screen);
        Assert.Contains("Dot Count: 100", screen);
        Assert.Contains("Plus Five: +5", screen);
        Assert.DoesNotContain("Dot Bundle Offer Dialog", screen);

        // With 100 dots, below the cost of 200, a second buy changes nothing and offers the dot
        // store.
        Run("click Buy Powerup Button", "wait 1");
        Assert.Equal((100, 5), (Player.DotBalance, Player.PowerupsLeft(PowerupType.Expander)));
        Assert.Contains("Dot Bundle Offer Dialog Text: Get more dots.", Screen());
    }
}
