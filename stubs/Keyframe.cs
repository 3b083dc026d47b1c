// Stand-in for the Unity engine's Keyframe (UnityEngine), written for this project's calls.
namespace UnityEngine
{
    // A key of an AnimationCurve: its value at a time, with the slopes going in and out.
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }
}
