// Stand-in for the Unity engine's ScrollRect (UnityEngine.UI), written for this project's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // There is no scrolling without drawing.
    public class ScrollRect : UIBehaviour
    {
    }
}
