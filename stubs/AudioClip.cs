// Stand-in for the Unity engine's AudioClip (UnityEngine), written for this project's calls.
namespace UnityEngine
{
    // A named clip with no samples: only its name is heard (printed).
    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            return clip;
        }
    }
}
