// Stand-in for the Unity engine's Selectable (UnityEngine.UI), written for this project's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        // A Selectable that is not interactable ignores clicks.
        public bool interactable { get; set; } = true;

        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
    }
}
