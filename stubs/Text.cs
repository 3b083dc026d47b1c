// Stand-in for the Unity engine's Text (UnityEngine.UI), written for this project's calls.
namespace UnityEngine.UI
{
    // A label's string and size; the host's `screen` command reads the string.
    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; } = 14;
    }
}
