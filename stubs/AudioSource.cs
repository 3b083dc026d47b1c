// Stand-in for the Unity engine's AudioSource (UnityEngine), written for this project's calls.
namespace UnityEngine
{
    // Playing prints `sound: NAME` through the log.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
    }
}
