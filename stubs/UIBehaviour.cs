// Stand-in for the Unity engine's UIBehaviour (UnityEngine.EventSystems), written for this project's calls.
namespace UnityEngine.EventSystems
{
    // The base of the UI components. Awake is virtual so that subclasses extend it and call base;
    // the engine's does nothing here, as there is no layout or drawing.
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }
}
