// Stand-in for the Unity engine's UIBehaviour (UnityEngine.EventSystems), written for this project's calls.
namespace UnityEngine.EventSystems
{
    // The base of the UI components. Its messages are virtual so that subclasses extend them and
    // call base; the engine's versions do nothing here, as there is no layout or drawing.
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }
}
