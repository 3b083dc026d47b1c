// Stand-in for the Unity engine's Texture (UnityEngine), written for this project's calls.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
}
