// Stand-in for the Unity engine's PointerEventData (UnityEngine.EventSystems), written for this project's calls.
namespace UnityEngine.EventSystems
{
    // What the pointer callbacks are given; nothing in the game reads it.
    public class PointerEventData
    {
    }
}
