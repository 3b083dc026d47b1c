// Stand-in for the Unity engine's script attributes (UnityEngine): RequireComponent, ExecuteInEditMode, ContextMenu.
using System;

namespace UnityEngine
{
    // AddComponent adds the required component first when it is missing.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    // Only the editor acts on these; the player ignores them, as here.
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
