// Stand-in for the Unity engine's Time, Input and Screen (UnityEngine), written for this project's calls; the host sets them.
namespace UnityEngine
{
    public static class Time
    {
        private static double total; // summed in double so frames of 1/30 s add up exactly enough

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            total += dt;
            time = (float)total;
        }

        internal static void Reset()
        {
            total = 0;
            time = deltaTime = 0;
            frameCount = 0;
        }
    }

    // The left mouse button (or one finger) only. The host's state shows at once (so the mouse
    // messages it sends see it); a press or release counts as "down"/"up" in the next frame.
    public static class Input
    {
        private static bool held, frameHeld, lastFrameHeld;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !frameHeld && lastFrameHeld; }

        internal static void Set(Vector3 position, bool isHeld)
        {
            mousePosition = position;
            held = isHeld;
        }

        internal static void NextFrame()
        {
            lastFrameHeld = frameHeld;
            frameHeld = held;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            held = frameHeld = lastFrameHeld = false;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 640;
        public static int height { get; internal set; } = 1136;
    }
}
