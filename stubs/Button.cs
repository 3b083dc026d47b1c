// Stand-in for the Unity engine's Button (UnityEngine.UI), written for this project's calls.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : UIBehaviour
    {
        // Made with the button, so listeners can be added before its Awake.
        public UnityEvent onClick { get; } = new UnityEvent();

        // A button that is not interactable ignores clicks.
        public bool interactable { get; set; } = true;

        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
    }
}
