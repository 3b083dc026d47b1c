using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests : GameTest, IDisposable
{
    /// <summary>
    /// Placeholder "IMG" in Answer becomes Origin + "/img", e.g. "IMG/ann.png" turns into Origin +
    /// "/img/ann.png", which WWW_ORIGIN_MAP sends to the local server's img folder.
    /// </summary>
    private const string Origin = "https://api.game-service.example";
    private const string Answer = """
        {"currentPlayer": {"name": "Me", "image_large": "IMG/me.png"}, "challenges": [
        {"status": "waiting", "limiter": "timed", "sent_by": {"is_me": true, "name": "Me", "score": "12", "image_large": "IMG/me.png"}, "sent_to": {"is_me": false, "name": "Ann", "image_large": "IMG/ann.png"}},
        {"status": "your turn", "limiter": "moves", "sent_by": {"is_me": false, "name": "Bob", "score": "34", "image_large": "IMG/bob.png"}, "sent_to": {"is_me": true, "name": "Me", "image_large": "IMG/me.png"}},
        {"status": "won", "limiter": "timed", "sent_by": {"is_me": false, "name": "Cat", "score": "5", "image_large": "IMG/cat.png"}, "sent_to": {"is_me": true, "name": "Me", "image_large": "IMG/me.png"}}]}
        """;

    private readonly int port = FreePort();
    private readonly string root = Directory.CreateTempSubdirectory("challenge-server").FullName;
    /// <summary>
    /// Served lines are written by the server and read by the test, so both sides lock this list.
    /// </summary>
    private readonly List<string> served = new List<string>();
    private readonly ChallengeServer server = new ChallengeServer();

    public ChallengeTests()
    {
        server.Log = line => { lock (served) served.Add(line); };
        server.Start(root, port);
    }

    protected override int ServerPort { get { return port; } }

    private static int FreePort()
    {
        // Port 0 makes the OS pick an unused port, which is read back before the listener is
        // released for the server.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int free = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return free;
    }

    /// <summary>
    /// The explicit interface method is the one called through IDisposable, so it stops the server
    /// and removes its folder before running GameTest's cleanup.
    /// </summary>
    void IDisposable.Dispose()
    {
        server.Stop();
        Directory.Delete(root, true);
        Dispose();
    }

    // The answer with a PNG per player, each of its own size (me 4, ann 5, bob 6, cat 7).
    private void Serve()
    {
        Directory.CreateDirectory(Path.Combine(root, "img"));
        Directory.CreateDirectory(Path.Combine(root, "challenges", "v1"));
        string[] names = { "me", "ann", "bob", "cat" };
        // Sizes run from 4 to 7 in names order, so an image's width shows which player's file was
        // loaded.
        for (int i = 0; i < names.Length; i++)
            File.WriteAllBytes(Path.Combine(root, "img", names[i] + ".png"), new Texture2D(4 + i, 4 + i).EncodeToPNG());
        File.WriteAllText(Path.Combine(root, "challenges", "v1", "getChallenges.json"), Answer.Replace("IMG", Origin + "/img"));
    }

    private static List<ChallengeCell> Cells()
    {
        // Only active cells count, so a hidden or pooled cell is not mistaken for a listed
        // challenge.
        return EngineHost.SceneObjects().Select(go => go.GetComponent<ChallengeCell>()).Where(c => c != null && c.gameObject.activeInHierarchy).ToList();
    }

    private static int ImageWidth(Component image)
    {
        return image.GetComponent<Image>().sprite.texture.width;
    }

    private string[] Served(string start)
    {
        lock (served) return served.Where(l => l.StartsWith(start)).ToArray();
    }

    [Fact]
    public void ChallengesFromTheServerListInOrderAndYourTurnPlaysMoves()
    {
        Serve();
        Boot();
        Run("click Challenges Button", "wait 1");
        var cells = Cells();
        // Each cell names the other player: Ann for the challenge sent by me, Bob and Cat for
        // those sent to me.
        Assert.Equal(new[] { "Ann", "Bob", "Cat" }, cells.Select(c => c.nameText.text));
        Assert.Equal(new[] { "Their Turn", "Your Turn", "You Won" }, cells.Select(c => c.statusText.text));
        // A timed limiter shows "M" and a moves limiter shows "N".
        Assert.Equal(new[] { "M", "N", "M" }, cells.Select(c => c.gameModeIcon.text));
        var theme = Singleton<SettingsManager>.Instance.CurrentTheme;
        Assert.Equal(new[] { theme.secondaryTextColor, theme.secondaryTextColor, theme.tealColor }, cells.Select(c => c.ring.color));
        // Widths 5, 6, 7 are the ann, bob and cat PNGs, and 4 below is me.png.
        Assert.Equal(new[] { 5, 6, 7 }, cells.Select(c => ImageWidth(c.imageDownloader)));
        Assert.Equal(4, ImageWidth(Find<Image>("Player Avatar")));
        Assert.Equal(Origin + "/img/me.png", Player.avatarURL);
        // No nickname field appears when the player has none (see the next test), and the empty
        // avatar comes from the unsaved player.
        Assert.Equal(new[] { "POST /challenges/v1/getChallenges.json {udid=" + Player.guid + ", avatar=, device_token=, version=2.2.1} → 200" },
            Served("POST"));

        Run("click Challenge Cell#2", "wait 1");
        Assert.Equal(GameMode.Moves, Singleton<ApplicationManager>.Instance.CurrentGameMode);
        Assert.Equal("Bob", (string)Singleton<ApplicationManager>.Instance.CurrentChallengeObject["sent_by"]["name"]);
        // Bob's challenge puts the sender (width 6) as Player 1 and me (width 4) as Player 2.
        Assert.Equal(new[] { 6, 4 }, new[] { "Player 1 Avatar", "Player 2 Avatar" }.Select(n => ImageWidth(Find<Image>(n))));
        Lay(DotType.Red, 0, 0, 1, 0);
        Run("drag 0,0 1,0");
        // Player 1 keeps the sender's score from the challenge, while Player 2 shows the two
        // points of the chain just made.
        Assert.Equal("34", Find<Text>("Player 1 Score").text);
        Assert.Equal("2", Find<Text>("Player 2 Score").text);
    }

    [Fact]
    public void TheFormCarriesTheNicknameWhenSet()
    {
        SavePlayer(p => { p.nickname = "Zed"; p.guid = "g-1"; p.avatarURL = "a.png"; });
        Boot();
        Run("click Challenges Button", "wait 1");
        // Without Serve the answer file is missing, so the server replies 404.
        Assert.Equal(new[] { "POST /challenges/v1/getChallenges.json {udid=g-1, nickname=Zed, avatar=a.png, device_token=, version=2.2.1} → 404" },
            Served("POST"));
    }

    [Fact]
    public void AnErrorAnswerAddsNoCellAndKeepsTheListHidden()
    {
        Boot();
        Run("click Challenges Button", "wait 1");
        Assert.Contains("warning: WWW Error: 404 Not Found", log);
        Assert.Empty(Cells());
        // Staying at minus the screen height means the list never slid up into view.
        Assert.Equal(new Vector2(0, -UnityEngine.Screen.height), Find<RectTransform>("Challenge List").anchoredPosition);
    }

    [Fact]
    public void ASecondLoadOfAnImageReadsItsCacheFileAndAFailedOneTriesAgain()
    {
        Serve();
        string bob = Path.Combine(root, "img", "bob.png");
        byte[] bobImage = File.ReadAllBytes(bob);
        // bob.png is missing on the first opening, so Bob's download fails once.
        File.Delete(bob);
        Boot();
        Run("click Challenges Button", "wait 1", "click Trophies Back Button", "wait 1");
        File.Delete(Path.Combine(root, "img", "ann.png"));
        File.WriteAllBytes(bob, bobImage);
        Run("click Challenges Button", "wait 1");
        // ann.png is gone by the second opening, yet it was requested only once and still loads at
        // width 5, so it came from the cache file.
        Assert.Single(Served("GET /img/ann.png"));
        Assert.Equal(5, ImageWidth(Cells()[0].imageDownloader));
        // Two requests for bob.png show that the failed download was tried again and succeeded.
        Assert.Equal(2, Served("GET /img/bob.png").Length);
        Assert.Equal(6, ImageWidth(Cells()[1].imageDownloader));
    }

    [Fact]
    public void ATimedChallengePlaysTimedAndExitEndsTheRound()
    {
        Serve();
        Boot();
        Run("click Challenges Button", "wait 1", "click Challenge Cell#1", "wait 1");
        Assert.Equal(GameMode.Timed, Singleton<ApplicationManager>.Instance.CurrentGameMode);
        Assert.Equal("Ann", (string)Singleton<ApplicationManager>.Instance.CurrentChallengeObject["sent_to"]["name"]);
        Run("click Player 1 Button", "click Exit Button", "wait 1");
        // Exiting a challenge round leads to the postgame scene, whereas a normal round's exit
        // returns to the main menu (PauseTests).
        Assert.Equal(ApplicationManager.PostgameScene, Application.loadedLevelName);
    }
}
