// Stand-in for the Unity engine's Application and RuntimePlatform (UnityEngine), written for this project's calls.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;

        // The setting GAME_DATA_DIR, else a folder under the system temp; made if missing.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string loadedLevelName { get { return Engine.loadedLevelName; } }

        // The scene changes at the start of the next frame.
        public static void LoadLevel(string name)
        {
            if (Engine.scenes.ContainsKey(name)) Engine.pendingLevel = name;
            else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        // Writes a blank PNG of the screen's size at once (there is no drawing).
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }
}
