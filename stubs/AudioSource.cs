// Stand-in for the Unity engine's AudioSource (UnityEngine), written for this project's calls.
namespace UnityEngine
{
    // Playing prints `sound: NAME` through the log.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play()
        {
            if (clip != null)
                Debug.Log("sound: " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
                Debug.Log("sound: " + clip.name);
        }
    }
}
