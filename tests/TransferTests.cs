/*
 * Boots with the path of a JSON file standing for an older install's player data. It checks what
 * the transfer writes into the player. Required holds the keys every case shares and ends with ",
 * ", so callers append the remaining keys and the closing brace. The log shows whether a transfer
 * was attempted and whether it failed. A later Boot without old data checks that the moved player
 * stays.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TransferTests : GameTest
{
    private const string Required = "\"number_of_dots_in_bank\": \"1200\", \"number_of_time_freezes\": \"2\", \"number_of_shrinkers\": \"5\", " +
        "\"number_of_expanders\": \"3\", \"timed_mode_high_score\": \"40\", \"moves_mode_high_score\": \"55\", \"endless_mode_score\": \"300\", " +
        "\"earned_trophies\": [\"Shrink Ray\", \"Square Deal\"], \"kDotsGravityMovesMadeKey\": \"70\", \"kDotsGravitySquaresMadeKey\": \"8\", ";

    private const string Transfer = "Attempting to transfer old player data.";

    /// <summary>
    /// Writes the text to old.json in the data folder and returns its path for Boot.
    /// </summary>
    private string OldData(string text)
    {
        string file = Path.Combine(dataDir, "old.json");
        File.WriteAllText(file, text);
        return file;
    }

    [Fact]
    public void AnOlderInstallsPlayerIsMovedOverAndKept()
    {
        Boot(OldData("{" + Required + "\"endlessMode\": \"true\", \"dotDoubler\": \"false\", " +
            "\"player_has_been_onboarded_15\": \"true\", \"nickname\": \"Oldie\", \"guid\": \"old-guid\"}"));
        Assert.Contains(Transfer, log);
        Assert.Contains("Dot Balance: 1,200", Screen());
        // Endless is owned because endlessMode is "true". The onboarded flag sets
        // finishedTutorial, and nickname and guid are copied.
        Assert.Equal("dots=1200, powerups=TimeStop:3 Shrinker:5 Expander:3, highScores(timed/moves/endless)=40/55/300, endlessScore=300, " +
            "endlessMoves=70, endlessSquaresMade=8, owned=[EndlessMode], trophies=[Shrink Ray, Square Deal], nickname=Oldie, guid=old-guid, " +
            "avatarURL=, finishedTutorial=True, playedGameModes=False/True/True/False", Player.ToString());
        Assert.Equal(new[] { "Shrink Ray", "Square Deal" }, Singleton<TrophiesManager>.Instance.EarnedTrophies.Select(t => t.name));
        Run("click Endless Tab", "click Play Endless Button");
        Assert.Equal(ApplicationManager.GameScene, Application.loadedLevelName);

        string moved = Player.ToString();
        log.Clear();
        // The second boot finds the saved player, so no transfer is logged and the player is
        // unchanged.
        Boot();
        Assert.DoesNotContain(Transfer, log);
        Assert.Equal(moved, Player.ToString());
    }

    [Fact]
    public void AbsentOptionalKeysKeepThePlayersDefaults()
    {
        // Without nickname, guid or onboarded keys, those fields keep their defaults. Only
        // dotDoubler being "true" adds an owned product.
        Boot(OldData("{" + Required + "\"endlessMode\": \"false\", \"dotDoubler\": \"true\"}"));
        Assert.Equal("dots=1200, powerups=TimeStop:3 Shrinker:5 Expander:3, highScores(timed/moves/endless)=40/55/300, endlessScore=300, " +
            "endlessMoves=70, endlessSquaresMade=8, owned=[DotDoubler], trophies=[Shrink Ray, Square Deal], nickname=, guid=, " +
            "avatarURL=, finishedTutorial=False, playedGameModes=False/False/False/False", Player.ToString());
    }

    [Fact]
    public void NoDataStartsAFreshPlayer()
    {
        string fresh = new Player().ToString();
        foreach (string text in new[] { "", "{}" })
        {
            // Deleting the saved prefs before each boot leaves no saved player, so the transfer is
            // attempted every time.
            File.Delete(Path.Combine(dataDir, "playerprefs.json"));
            log.Clear();
            // An empty file and an empty object both count as no data and give a fresh player.
            Boot(OldData(text));
            Assert.Contains("Player data transfer failed or no data found.", log);
            Assert.Equal(fresh, Player.ToString());
        }
        Player previous = Player;
        // Parsing null replaces the player with a new fresh instance and returns to the main menu
        // once the frames have run.
        Find<StorageTransfer>("StorageTransfer").ParsePlayerData(null);
        host.Frames(30);
        Assert.NotSame(previous, Player);
        Assert.Equal(fresh, Player.ToString());
        Assert.Equal(ApplicationManager.MainMenuScene, Application.loadedLevelName);
    }

    [Fact]
    public void TheTransferIsAskedOnlyOnAndroidWithNoSavedPlayer()
    {
        Boot();
        Assert.DoesNotContain(Transfer, log);
        Assert.Equal(ApplicationManager.MainMenuScene, Application.loadedLevelName);

        // With a player already saved, the old file is ignored and the saved 7 dots stay.
        SavePlayer(p => p.AdjustDotBalanceBy(7));
        Boot(OldData("{" + Required + "\"endlessMode\": \"true\", \"dotDoubler\": \"true\"}"));
        Assert.DoesNotContain(Transfer, log);
        Assert.Equal(7, Player.DotBalance);
    }
}
