// Stand-in for the Unity engine's Transform and RectTransform (UnityEngine), written for this project's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    // Position, scale and the hierarchy with sibling order. No rotation.
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Vector3 lossyScale
        {
            get { return (object)parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }

        // World position: the parent's position plus the local position scaled by the parent's world scale.
        public Vector3 position
        {
            get { return (object)parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if ((object)parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPosition = new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
            }
        }

        private static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

        // Setting the parent keeps the local position values.
        public Transform parent
        {
            get { return parentT; }
            set { Move(value); }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Move(parent);
            if (worldPositionStays) position = world;
        }

        private void Move(Transform newParent)
        {
            if ((object)newParent == parentT) return;
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            if ((object)parentT != null) parentT.children.Remove(this); else Engine.roots.Remove(go);
            parentT = newParent;
            if ((object)newParent != null) newParent.children.Add(this); else Engine.roots.Add(go);
            Engine.ActiveChanged(go, was);
        }

        public void SetAsFirstSibling() { MoveSibling(true); }
        public void SetAsLastSibling() { MoveSibling(false); }

        private void MoveSibling(bool first)
        {
            if ((object)parentT != null) MoveIn(parentT.children, this, first);
            else MoveIn(Engine.roots, gameObject, first);
        }

        private static void MoveIn<T>(List<T> list, T item, bool first)
        {
            if (!list.Remove(item)) return;
            if (first) list.Insert(0, item); else list.Add(item);
        }

        // A child by name, or by a path of names separated by '/'; inactive children too.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.gameObject.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        // Puts a RectTransform in this one's place: same values, parent, sibling index and children.
        internal void ReplaceWith(RectTransform rect)
        {
            rect.localPosition = localPosition;
            rect.localScale = localScale;
            rect.parentT = parentT;
            if ((object)parentT != null) parentT.children[parentT.children.IndexOf(this)] = rect;
            rect.children = children;
            foreach (Transform child in children) child.parentT = rect;
            children = new List<Transform>();
            parentT = null;
            destroyed = true;
        }
    }

    // anchoredPosition is kept equal to the local position's x and y; rect is sizeDelta about a centre pivot.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        // Bottom-left, top-left, top-right, bottom-right, in world space.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            Vector3 s = lossyScale, p = position;
            fourCornersArray[0] = p + new Vector3(r.x * s.x, r.y * s.y, 0);
            fourCornersArray[1] = p + new Vector3(r.x * s.x, (r.y + r.height) * s.y, 0);
            fourCornersArray[2] = p + new Vector3((r.x + r.width) * s.x, (r.y + r.height) * s.y, 0);
            fourCornersArray[3] = p + new Vector3((r.x + r.width) * s.x, r.y * s.y, 0);
        }
    }
}
