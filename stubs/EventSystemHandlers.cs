// Stand-in for the Unity engine's pointer handler interface (UnityEngine.EventSystems), written for this project's calls.
namespace UnityEngine.EventSystems
{
    // The host calls it on an object's components for its pointer commands.
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
