using UnityEngine;

// The settings screen: a panel whose back button (or a swipe from the left edge) returns to the
// main menu, or to the paused round when one was left for it.
public static class SettingsScene
{
    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.SettingsScene, Make);
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Settings");
        var panel = Build.Panel<TransitionPanel>(root, "Settings Panel", new Vector2(Build.CanvasWidth, 0));
        Build.Label(panel.gameObject, "Settings Title", "Settings");
        Build.SwipeToClose(panel, Build.SoundButton(panel.gameObject, "Settings Back Button", panel.OpenMainMenu, "Back", false));
        root.SetActive(true);
    }
}
