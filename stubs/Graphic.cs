// Stand-in for the Unity engine's Graphic (UnityEngine.UI), written for this project's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // A UI element's colour; nothing is drawn.
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
