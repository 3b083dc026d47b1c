// Stand-in for the Unity engine's Image (UnityEngine.UI), written for this project's calls.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
