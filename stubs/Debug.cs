// Stand-in for the Unity engine's Debug and Handheld (UnityEngine), written for this project's calls: lines go to EngineHost.Log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log(Text(message)); }
        public static void LogWarning(object message) { EngineHost.Log("warning: " + Text(message)); }
        public static void LogError(object message) { EngineHost.Log("error: " + Text(message)); }

        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Handheld
    {
        public static void Vibrate() { EngineHost.Log("vibrate"); }
    }
}
