/*
 * Drives the hosted game from text commands. Boot resets the engine, registers each scene's
 * builder, can wire a bridge that hands an Android data file to the game, loads the boot scene and
 * steps frames until the main menu is up. Run strips a comment, splits the line into a command and
 * its argument and dispatches it. Most commands find an object by name among those on screen, poke
 * it through the pointer or SendMessage, then run ten frames so the effect shows. Press keeps the
 * pressed object so a later release can send it OnMouseUp.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: loads the first scene, runs frames at 30 a second and plays the device's
// input from text commands (the README's "Start" lists them).
public class GameHost
{
    /// <summary>
    /// Time moves only through Frames, by this fixed step; Wait turns seconds into frames with the
    /// same 30.
    /// </summary>
    private const float FrameTime = 1f / 30;
    private const int EffectFrames = 10; // a third of a second after each command

    /// <summary>
    /// Set by Press and cleared by Release; null while nothing is held.
    /// </summary>
    private GameObject pressed;

    public bool Quit { get; private set; }

    /// <summary>
    /// With the default 640 by 1136 screen, Build.CanvasHeight is 640 * 1136 / 640 = 1136 canvas
    /// units.
    /// </summary>
    public static GameHost Boot(string androidDataFile = null, int width = 640, int height = 1136)
    {
        EngineHost.Reset();
        EngineHost.SetScreen(width, height);
        BootScene.Register();
        MainMenuScene.Register();
        SettingsScene.Register();
        GameScene.Register();
        PostgameScene.Register();
        StoreScene.Register();
        ThemesScene.Register();
        CustomizeScene.Register();
        TrophiesScene.Register();
        if (androidDataFile != null)
        {
            // The Java side of the older install: it answers with its saved data by message.
            string fileText = File.ReadAllText(androidDataFile);
            EngineHost.SetPlatform(RuntimePlatform.Android);
            // The registered static answers by sending the file's whole text to the
            // "StorageTransfer" object that BootScene makes.
            EngineHost.RegisterJavaStatic("com.renvenix.androiddatatransfer.Bridge", "transferPlayer",
                args => GameObject.Find("StorageTransfer").SendMessage("ParsePlayerData", fileText));
        }
        Application.LoadLevel(ApplicationManager.BootScene);
        var host = new GameHost();
        // Gives up after 300 frames, ten seconds at 30 a second, whether or not the main menu
        // loaded; the extra frames after it let the menu's effects run.
        for (int i = 0; i < 300 && Application.loadedLevelName != ApplicationManager.MainMenuScene; i++)
            host.Frames(1);
        host.Frames(EffectFrames);
        return host;
    }

    public void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            EngineHost.Frame(FrameTime);
    }

    public void Run(string line)
    {
        // A '#' starts a comment only at the start of the line or after whitespace, so "press Dot
        // 1 Swatch#3" keeps its index while "click Play # go" becomes "click Play".
        int comment = line.IndexOf('#');
        while (comment > 0 && !char.IsWhiteSpace(line[comment - 1]))
            comment = line.IndexOf('#', comment + 1);
        if (comment >= 0)
            line = line.Substring(0, comment);
        line = line.Trim();
        if (line.Length == 0)
            return;
        EngineHost.Log("> " + line);
        // Only the first space splits, so the argument keeps its inner spaces and names like
        // "Resume Button" work.
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "click": Click(arg); break;
            case "press": Press(arg); break;
            case "enter": Enter(arg); break;
            case "release": Release(); break;
            case "drag": Drag(arg); break;
            case "tap": Tap(arg); break;
            case "swipe": Swipe(); break;
            case "background": EngineHost.ApplicationPause(true); break;
            case "foreground": EngineHost.ApplicationPause(false); Frames(EffectFrames); break;
            case "wait": Wait(arg); break;
            case "screen": ShowScreen(); break;
            case "board": ShowBoard(); break;
            case "quit": Quit = true; break;
            default: EngineHost.Log("unknown command: " + command); break;
        }
    }

    // NAME, or NAME#N for the Nth active object of that name in hierarchy order.
    private static GameObject Find(string name)
    {
        int n;
        // Only a number after the last '#' counts: "Dot 1 Swatch#3" asks for the third on-screen
        // "Dot 1 Swatch", while "A#b" is looked up whole with n = 1.
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n))
            name = name.Substring(0, hash);
        else
            n = 1;
        // Skip with n - 1 of zero or less skips nothing, so "#0" gives the first match.
        var found = EngineHost.SceneObjects().Where(go => go.name == name && OnScreen(go)).Skip(n - 1).FirstOrDefault();
        if (found == null)
            EngineHost.Log("not on screen: " + name + (n > 1 ? "#" + n : ""));
        return found;
    }

    // Active, and on a canvas inside the screen (canvas positions count from the screen's centre, in
    // units of a canvas scaled to 640 wide); panels that slide away stay active offscreen.
    private static bool OnScreen(GameObject go)
    {
        if (!go.activeInHierarchy)
            return false;
        Transform root = go.transform;
        while (root.parent != null)
            root = root.parent;
        // Objects not under a canvas count as on screen once active.
        if (root.GetComponent<Canvas>() == null)
            return true;
        // Measured from the canvas root; on the default screen a panel at x = 640 (one screen to
        // the right) fails the 320 limit.
        Vector3 p = go.transform.position - root.position;
        return Mathf.Abs(p.x) < Build.CanvasWidth / 2f && Mathf.Abs(p.y) < Build.CanvasHeight / 2f;
    }

    // A board item the camera shows inside the screen (a hidden board has moved away).
    private static bool OnScreen(BoardItem item, Camera camera)
    {
        Vector3 p = camera.WorldToScreenPoint(item.transform.position);
        // Inclusive bounds in pixels, so a dot exactly on the edge still counts.
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    private void Click(string name)
    {
        var go = Find(name);
        if (go == null)
            return;
        var button = go.GetComponent<Button>();
        // A disabled Button component is reported like a missing one.
        if (button == null || !button.enabled)
        {
            EngineHost.Log("not a button: " + name);
            return;
        }
        if (!button.interactable)
        {
            EngineHost.Log("not interactable: " + name);
            return;
        }
        // The pointer enters before the click, so a button that reacts on enter, such as a
        // SoundButton, does so as on a real tap.
        EngineHost.PointerEnter(go);
        button.onClick.Invoke();
        Frames(EffectFrames);
    }

    private void Wait(string seconds)
    {
        float s;
        if (float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out s))
            Frames((int)Math.Round(s * 30));
        else
            EngineHost.Log("not a number of seconds: " + seconds);
    }

    private static Vector3 ScreenCenter
    {
        get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); }
    }

    private void Press(string name)
    {
        var go = Find(name);
        if (go == null)
            return;
        pressed = go;
        // The mouse is held at the screen's centre, not over the object; the object gets
        // OnMouseDown by message.
        EngineHost.SetMouse(ScreenCenter, true);
        go.SendMessage("OnMouseDown");
        Frames(EffectFrames);
    }

    private void Enter(string name)
    {
        var go = Find(name);
        if (go == null)
            return;
        EngineHost.PointerEnter(go);
        go.SendMessage("OnMouseEnter");
        Frames(EffectFrames);
    }

    private void Release()
    {
        // With nothing pressed the mouse is still lifted and the frames still run.
        EngineHost.SetMouse(ScreenCenter, false);
        if (pressed != null)
            pressed.SendMessage("OnMouseUp");
        pressed = null;
        Frames(EffectFrames);
    }

    private static bool ParseCell(string text, out int col, out int row)
    {
        col = row = 0;
        var parts = text.Split(',');
        return parts.Length == 2 && int.TryParse(parts[0], out col) && int.TryParse(parts[1], out row);
    }

    private void Drag(string arg)
    {
        if (Board.Instance == null)
        {
            EngineHost.Log("no board on screen");
            return;
        }
        var camera = GameObject.Find("Camera").GetComponent<Camera>();
        var dots = new List<Dot>();
        // Every cell is checked before any input is given, so one bad or offscreen cell leaves the
        // board untouched.
        foreach (string cell in arg.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            int col, row;
            Dot dot = ParseCell(cell, out col, out row) ? Board.Instance.DotAtPosition(col, row) : null;
            if (dot == null || !OnScreen(dot, camera))
            {
                EngineHost.Log((dot == null ? "no dot at " : "not on screen: dot ") + cell);
                return;
            }
            dots.Add(dot);
        }
        if (dots.Count == 0)
            return;
        Vector3 position = Vector3.zero;
        // The held mouse moves to each dot's screen point in turn: the first gets OnMouseDown, the
        // rest OnMouseEnter, one frame apart; the mouse is lifted at the last dot.
        for (int i = 0; i < dots.Count; i++)
        {
            position = camera.WorldToScreenPoint(dots[i].transform.position);
            EngineHost.SetMouse(position, true);
            dots[i].gameObject.SendMessage(i == 0 ? "OnMouseDown" : "OnMouseEnter");
            Frames(1);
        }
        EngineHost.SetMouse(position, false);
        Frames(EffectFrames);
    }

    private void Tap(string arg)
    {
        int col, row;
        if (!ParseCell(arg, out col, out row))
        {
            EngineHost.Log("not a cell: " + arg);
            return;
        }
        // Overlays are matched by their own col and row fields rather than through the board.
        var overlay = UnityEngine.Object.FindObjectsOfType<DotOverlay>().FirstOrDefault(o => o.col == col && o.row == row);
        if (overlay == null || !OnScreen(overlay, GameObject.Find("Camera").GetComponent<Camera>()))
        {
            EngineHost.Log("no dot overlay on screen at " + arg);
            return;
        }
        overlay.gameObject.SendMessage("OnMouseDown");
        Frames(EffectFrames);
    }

    // A finger down at the left edge, moved to the right edge, then lifted (UISwipeToClose).
    private void Swipe()
    {
        int width = Screen.width;
        float y = Screen.height / 2f;
        const int steps = 8;
        // Nine points, both edges included: on a 640-wide screen x runs 0, 80, ..., 640.
        for (int i = 0; i <= steps; i++)
        {
            EngineHost.SetMouse(new Vector3(width * i / (float)steps, y, 0), true);
            Frames(1);
        }
        EngineHost.SetMouse(new Vector3(width, y, 0), false);
        // A full second, so the sliding panel can finish.
        Frames(30);
    }

    private void ShowScreen()
    {
        // Texts are logged in hierarchy order with line breaks flattened, then all enabled buttons
        // on one line.
        var objects = EngineHost.SceneObjects().Where(OnScreen).ToList();
        foreach (var go in objects)
        {
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled)
                EngineHost.Log(go.name + ": " + (text.text ?? "").Replace("\n", " "));
        }
        var buttons = objects.Where(go => go.GetComponent<Button>() != null && go.GetComponent<Button>().enabled).Select(go => go.name);
        EngineHost.Log("buttons: " + string.Join(", ", buttons));
    }

    private void ShowBoard()
    {
        var board = Board.Instance;
        if (board == null)
        {
            EngineHost.Log("no board on screen");
            return;
        }
        // The top row prints first, so row 0 is the last line; each cell shows the first letter of
        // its dot type, or '.' when empty.
        for (int row = board.boardHeight - 1; row >= 0; row--)
        {
            var letters = new char[board.boardWidth];
            for (int col = 0; col < board.boardWidth; col++)
            {
                Dot dot = board.DotAtPosition(col, row);
                letters[col] = dot == null ? '.' : dot.Type.ToString()[0];
            }
            EngineHost.Log(new string(letters));
        }
    }
}
