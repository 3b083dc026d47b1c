// Stand-in for the Unity engine's ColorBlock (UnityEngine.UI), written for this project's calls.
namespace UnityEngine.UI
{
    // The tints of a Button in its states.
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f) }; }
        }
    }
}
