// Stand-in for Unity's Transform and RectTransform: the scene hierarchy and local/world position, rotation, scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;

        public Vector3 localPosition;
        /// <summary>
        /// Internal in this stub, so outside code can change rotation only through the world-space
        /// rotation property; Unity's localRotation is public.
        /// </summary>
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        internal Transform root { get { return parentValue == null ? this : parentValue.root; } }

        Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentValue == null ? Vector3.one : parentValue.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentValue == null) return localPosition;
                Vector3 s = parentValue.lossyScale;
                return parentValue.position + parentValue.rotation * new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
            }
            set
            {
                if (parentValue == null) { localPosition = value; return; }
                Vector3 s = parentValue.lossyScale;
                Vector3 p = Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position);
                localPosition = new Vector3(Divide(p.x, s.x), Divide(p.y, s.y), Divide(p.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string name) { return children.Find(c => c.name == name); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool was = gameObject.live;
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
            Engine.Refresh(gameObject, was);
        }

        internal void Handover(Transform next)
        {
            next.localPosition = localPosition;
            next.localRotation = localRotation;
            next.localScale = localScale;
            next.parentValue = parentValue;
            if (parentValue != null) parentValue.children[parentValue.children.IndexOf(this)] = next;
            next.children.AddRange(children);
            foreach (Transform child in children) child.parentValue = next;
            children.Clear();
            parentValue = null;
            destroyed = true;
        }

        static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }
    }

    /// <summary>
    /// Adds nothing to Transform in this stub; Unity's RectTransform adds anchors, pivot and size
    /// for UI layout.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
