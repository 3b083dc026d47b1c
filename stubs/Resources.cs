// Stand-in for the Unity engine's Resources and AndroidJavaClass (UnityEngine), written for this project's calls: both answer with what the host registered.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return EngineHost.resources.TryGetValue(path, out asset) ? asset : null;
        }
    }

    // The Java side is the handler the host registered for (class, method).
    public class AndroidJavaClass
    {
        private string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            System.Action<object[]> handler;
            if (EngineHost.javaStatics.TryGetValue((className, methodName), out handler)) handler(args);
            else Debug.LogError("AndroidJavaException: java.lang.NoSuchMethodError: no static method " + className + "." + methodName);
        }
    }
}
