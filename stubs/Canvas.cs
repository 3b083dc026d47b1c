// Stand-in for the Unity engine's Canvas (UnityEngine), written for this project's calls.
namespace UnityEngine
{
    // Nothing is drawn: it keeps its camera, and its UI is not scaled.
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        public float scaleFactor { get; set; } = 1f;
    }
}
