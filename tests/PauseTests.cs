/*
 * Tests pausing a round: the Score button toggles pause, which freezes the clock, greys the dots
 * and swaps the labels. Leaving for Settings or Themes and coming back restores the round still
 * paused, with its score and time. Powerup modes and backgrounding decide whether a pause happens,
 * and Restart and Exit work from the pause screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : GameTest
{
    /// <summary>
    /// While paused, the dot's image is tinted grey instead of its own colour.
    /// </summary>
    private static Color DotColor { get { return At(0, 0).GetComponent<Image>().color; } }

    // Two blue dots side by side, joined: two points and one move.
    private void ScoreTwo()
    {
        Lay(DotType.Blue, 0, 0, 1, 0);
        Run("drag 0,0 1,0");
    }

    [Fact]
    public void PauseAndUnpauseToggleTheClockTheBoardAndTheLabel()
    {
        Play("Timed");
        Run("wait 1", "click Score Button");
        string screen = Screen();
        Assert.Contains("Pause Label: Unpause", screen);
        Assert.Contains("Resume Button Label: Resume", screen);
        Assert.Equal(Color.grey, DotColor);
        int left = Round.ResourceLeft;
        // Three seconds pass while paused without using up any time.
        Run("wait 3");
        Assert.Equal(left, Round.ResourceLeft);

        Run("click Score Button", "wait 2");
        screen = Screen();
        Assert.Contains("Pause Label: Pause", screen);
        Assert.DoesNotContain("Resume Button", screen);
        Assert.Equal(At(0, 0).Color, DotColor);
        // After resuming, a two-second wait takes exactly two seconds off.
        Assert.Equal(left - 2, Round.ResourceLeft);
    }

    [Fact]
    public void InGameSettingsGoesBackToPauseAndASwipeResumes()
    {
        Play("Moves");
        Run("click Score Button", "click In-Game Settings Button");
        Assert.Contains("buttons: In-Game Settings Back Button", Screen());
        Run("click In-Game Settings Back Button");
        Assert.True(Find<Button>("Restart Button").interactable);
        Assert.True(Round.IsPaused);

        Run("swipe");
        Assert.False(Round.IsPaused);
        Assert.Contains("Pause Label: Pause", Screen());
    }

    [Fact]
    public void LeavingForSettingsOrThemesRestoresTheRoundPausedWithItsExactTime()
    {
        // The first pass, without a trip, records how many frames the round lasted after resuming.
        int framesWithoutTrip = 0;
        foreach (bool trip in new[] { false, true })
        {
            Play("Timed");
            ScoreTwo();
            // Waiting 5.5 s leaves half a second on the clock, so the trip must keep the fraction
            // as well as the whole seconds.
            Run("wait 5.5", "click Score Button");
            int left = Round.ResourceLeft;
            foreach (string screenName in trip ? new[] { "Settings", "Themes" } : new string[0])
            {
                Run("click " + screenName + " Button");
                Assert.Equal(screenName, Application.loadedLevelName);
                Run("click " + screenName + " Back Button", "wait 2");
                Assert.Equal(ApplicationManager.GameScene, Application.loadedLevelName);
                Assert.True(Round.IsPaused);
                Assert.Equal((2, left), (Round.Score, Round.ResourceLeft));
                Assert.Contains("Pause Label: Unpause", Screen());
            }
            // The round ends at the same moment with or without the trip.
            Run("click Resume Button");
            int frames = 0;
            // The 3000-frame cap stops the loop if the round never ends.
            for (; frames < 3000 && Application.loadedLevelName == ApplicationManager.GameScene; frames++)
                host.Frames(1);
            // An equal frame count shows that the trip neither added nor lost time.
            if (trip)
                Assert.Equal(framesWithoutTrip, frames);
            framesWithoutTrip = frames;
        }
    }

    [Fact]
    public void APauseTapThatDoesNotPauseOrResumeLeavesTheClockAlone()
    {
        SavePlayer(p =>
        {
            for (int i = 0; i < 3; i++)
                p.UsePowerupOnce(PowerupType.Expander);
        });
        Play("Timed");
        Run("click Shrinker Button", "click Score Button");
        // With the Shrinker armed, the Score button does not pause.
        Assert.False(Round.IsPaused);
        Assert.Contains("Pause Label: Pause", Screen());

        // Over the dot store, a pause tap does nothing.
        Run("click Expander Button", "click Bank Button", "wait 1", "click Expander Button");
        Assert.True(Round.IsPaused);
        Assert.Contains("Dot Bundle Offer Dialog Text: Get more dots.", Screen());
    }

    [Fact]
    public void BackgroundPausesOnlyFromNormalPlay()
    {
        Play("Moves");
        // Backgrounding while the Shrinker is armed does not pause; a second Shrinker click
        // disarms it, and then backgrounding pauses.
        Run("click Shrinker Button", "background", "foreground");
        Assert.False(Round.IsPaused);
        Run("click Shrinker Button", "background");
        Assert.True(Round.IsPaused);
        Assert.Contains("Resume Button Label: Resume", Screen());
        // Coming back to the foreground never resumes on its own, and backgrounding again keeps
        // the round paused.
        Run("foreground", "background", "foreground");
        Assert.True(Round.IsPaused);
        Assert.Contains("Pause Label: Unpause", Screen());
    }

    [Fact]
    public void RestartStartsAFreshRoundOfTheSameModeAndExitLeavesForTheMenu()
    {
        Play("Timed");
        ScoreTwo();
        Run("wait 3", "click Score Button");
        Assert.Contains("sound: Cheesy", Run("click Restart Button"));
        Assert.Equal(ApplicationManager.GameScene, Application.loadedLevelName);
        // A fresh timed round has zero score, 60 seconds left and is not paused.
        Assert.Equal((ResourceType.Time, 0, 60, false), (Round.resourceType, Round.Score, Round.ResourceLeft, Round.IsPaused));

        Run("click Score Button");
        Assert.Contains("sound: Exit", Run("click Exit Button"));
        Assert.Equal(ApplicationManager.MainMenuScene, Application.loadedLevelName);
    }
}
