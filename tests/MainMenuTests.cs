/*
 * Drives the main menu through commands: picking a mode tab, playing that mode, visiting each side
 * screen and coming back. It also checks the tab group's single-selection rule and the click sound
 * of each button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    private static readonly string[] Tabs = { "Timed Tab", "Moves Tab", "Endless Tab" };

    private static bool[] TabsOn()
    {
        // Results follow Tabs order, so true at index 1 means the Moves tab is on.
        return Tabs.Select(t => Find<ModeTabToggle>(t).IsOn).ToArray();
    }

    private string[] Explanations()
    {
        // Keeps the first word of each explanation line, e.g. "Timed Explanation: Connect…" gives
        // "Timed".
        return Screen().Split('\n').Where(l => l.Contains(" Explanation: ")).Select(l => l.Substring(0, l.IndexOf(' '))).ToArray();
    }

    private static int Clicks(List<string> lines)
    {
        return lines.Count(l => l == "sound: Button Click");
    }

    [Fact]
    public void TheMenuChoosesAModePlaysItAndReachesEveryScreen()
    {
        Boot();
        string menu = Screen();
        Assert.Contains("Timed Explanation: Connect as many dots as you can in 60 seconds.", menu);
        Assert.Contains("Dot Balance: 0", menu);
        // Frame rate is parsed from the label and must sit near 30.
        Assert.InRange(float.Parse(Find<Text>("Frame Rate").text), 27f, 31f);

        Run("click Moves Tab");
        Assert.Contains("Moves Explanation: Connect as many dots as you can in 30 moves.", Screen());
        Assert.Equal(new[] { false, true, false }, TabsOn());
        // Run echoes each command with "> " before the lines it printed.
        Assert.Equal(new[] { "> enter Music Box Button 3", "sound: Dot 3" }, Run("enter Music Box Button 3"));
        Assert.Equal(new[] { "> click Auto Match Button", "sound: Button Click" }, Run("click Auto Match Button"));

        Run("click Play Moves Button");
        Assert.Equal(GameMode.Moves, Singleton<ApplicationManager>.Instance.CurrentGameMode);
        Assert.Equal(ApplicationManager.GameScene, Application.loadedLevelName);
        Run("click Score Button", "click Exit Button", "wait 1");
        // The challenges button opens the trophies screen too (ChallengeTests).
        foreach (string screen in new[] { "Store", "Themes", "Trophies" })
        {
            Assert.Equal(ApplicationManager.MainMenuScene, Application.loadedLevelName);
            Run("click " + screen + " Button");
            // Leaving the menu is shown only by the scene name changing.
            Assert.NotEqual(ApplicationManager.MainMenuScene, Application.loadedLevelName);
            Run("click " + screen + " Back Button", "wait 1");
        }
        Assert.Equal(ApplicationManager.MainMenuScene, Application.loadedLevelName);
        // After the round trips, the canvas still renders through the scene's Camera.
        Assert.Same(GameObject.Find("Camera").GetComponent<Camera>(), Object.FindObjectOfType<Canvas>().worldCamera);
    }

    [Fact]
    public void TheTabGroupKeepsOneTabOnAndTheExplanationFollows()
    {
        Boot();
        var group = Find<CustomToggleGroup>("Mode Tabs");
        var raised = new List<int>();
        group.ActiveToggleChanged += (g, index) => raised.Add(index);
        Assert.Equal(new[] { true, false, false }, TabsOn());

        foreach (int tab in new[] { 2, 0 })
        {
            Run("click " + Tabs[tab]);
            // Exactly one tab is on: the clicked one.
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == tab), TabsOn());
            Assert.Equal(Singleton<SettingsManager>.Instance.TextColor, Find<ModeTabToggle>(Tabs[tab]).symbol.color);
            // (tab + 1) % 3 picks an unselected neighbour, e.g. tab 2 checks tab 0 and tab 0
            // checks tab 1.
            Assert.Equal(Color.grey, Find<ModeTabToggle>(Tabs[(tab + 1) % 3]).border.color);
            Assert.Equal(new[] { Tabs[tab].Split(' ')[0] }, Explanations());
        }
        // The event fires once per click with the new tab's index.
        Assert.Equal(new[] { 2, 0 }, raised);
    }

    [Fact]
    public void ButtonSoundsClickOnceOnEnterOrOnClickAsSet()
    {
        Boot();
        // The Store button clicks on enter and again on click, while its back button clicks only
        // on click.
        Assert.Equal(1, Clicks(Run("enter Store Button")));
        Assert.Equal(1, Clicks(Run("click Store Button")));
        Assert.Equal(0, Clicks(Run("enter Store Back Button")));
        Assert.Equal(1, Clicks(Run("click Store Back Button")));
    }
}
