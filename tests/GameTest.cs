using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the host, as `dotnet run --project Host` does, in a fresh data folder and captures its log.
/// The engine stand-in is static, so the tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected readonly string dataDir = Directory.CreateTempSubdirectory("game-test").FullName;
    protected GameHost host;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        // The challenge requests go to this machine only.
        Environment.SetEnvironmentVariable("WWW_ORIGIN_MAP", "https://api.game-service.example=http://127.0.0.1:" + ServerPort);
        EngineHost.Log = log.Add;
    }

    protected virtual int ServerPort { get { return 9; } }

    protected static Player Player { get { return Singleton<ApplicationManager>.Instance.CurrentPlayer; } }

    protected GameHost Boot(string androidDataFile = null)
    {
        return host = GameHost.Boot(androidDataFile);
    }

    /// <summary>Boots and opens a round of the mode from the main menu.</summary>
    protected void Play(string mode)
    {
        Boot();
        Run("click " + mode + " Tab", "click Play " + mode + " Button");
    }

    protected static GameStateManager Round { get { return Singleton<GameStateManager>.Instance; } }

    protected static Dot At(int col, int row)
    {
        return Board.Instance.DotAtPosition(col, row);
    }

    /// <summary>Gives the dots at the cells (col, row, col, row, …) the type.</summary>
    protected static void Lay(DotType type, params int[] cells)
    {
        for (int i = 0; i < cells.Length; i += 2)
            At(cells[i], cells[i + 1]).Type = type;
    }

    protected static List<Dot> AllDots()
    {
        var dots = new List<Dot>();
        for (int col = 0; col < 6; col++)
            for (int row = 0; row < 6; row++)
                dots.Add(At(col, row));
        return dots;
    }

    /// <summary>A saved player in the game's own save format, as an earlier run left it.</summary>
    protected void SavePlayer(Action<Player> change)
    {
        EngineHost.Reset();
        Player player = new Player();
        change(player);
        player.Save();
    }

    /// <summary>Runs commands and returns the lines they printed.</summary>
    protected List<string> Run(params string[] lines)
    {
        int from = log.Count;
        foreach (string line in lines)
            host.Run(line);
        return log.GetRange(from, log.Count - from);
    }

    protected string Screen()
    {
        return string.Join("\n", Run("screen"));
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public void Dispose()
    {
        EngineHost.Log = Console.WriteLine;
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }
}
