// Stand-in for the Unity engine's Image (UnityEngine.UI), written for this project's calls.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }
}
