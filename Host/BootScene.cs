using UnityEngine;

// The first scene: the managers, the camera, the storage transfer and the UI effects, all kept
// across scenes. ApplicationManager then loads the player and opens the main menu.
public static class BootScene
{
    private static readonly string[] SoundNames =
    {
        "Button Click", "Win", "Cheesy", "Exit", "TimeStop", "Shrinker", "Expander",
        "Dot 1", "Dot 2", "Dot 3", "Dot 4", "Dot 5", "Dot 6", "Dot 7", "Dot 8", "Dot 9", "Dot 10", "Square",
    };

    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.BootScene, Make);
    }

    private static void Make()
    {
        var managers = new GameObject("Managers");
        managers.SetActive(false);
        Build.Add<ObjectPersistor>(managers);
        Build.Add<ApplicationManager>(managers);
        Build.Add<SettingsManager>(managers);
        var audio = Build.Add<AudioManager>(managers);
        audio.clips = new AudioClip[SoundNames.Length];
        for (int i = 0; i < SoundNames.Length; i++)
            audio.clips[i] = AudioClip.Create(SoundNames[i], 1, 1, 44100, false);
        Build.Add<IAPManager>(managers);
        Build.Add<ShareManager>(managers);
        Build.Add<PowerupManager>(managers);
        Build.Add<TrophiesManager>(managers);

        // The game's world is 7.04 units wide: UISwipeToClose moves 0.022 units a point on a
        // 320-point screen.
        var camera = new GameObject("Camera");
        camera.SetActive(false);
        Build.Add<ObjectPersistor>(camera);
        Build.Add<Camera>(camera);
        Build.Add<CameraResizer>(camera).targetWidth = 7.04f;

        var storageTransfer = new GameObject("StorageTransfer");
        storageTransfer.SetActive(false);
        Build.Add<ObjectPersistor>(storageTransfer);
        Build.Add<StorageTransfer>(storageTransfer);

        // After the managers, so the settings are there when it looks at the theme.
        var effects = new GameObject("UI Effects");
        effects.SetActive(false);
        var snow = new GameObject("Snow");
        snow.transform.SetParent(effects.transform, false);
        Build.Add<UIEffectsManager>(effects).snow = snow;

        managers.SetActive(true);
        camera.SetActive(true);
        storageTransfer.SetActive(true);
        effects.SetActive(true);
    }
}
