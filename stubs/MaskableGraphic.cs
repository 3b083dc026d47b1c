// Stand-in for the Unity engine's MaskableGraphic (UnityEngine.UI), written for this project's calls.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
