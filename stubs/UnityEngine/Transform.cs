// Stand-in for the Unity engine (Transform, RectTransform): not Unity's code, only the members these
// scripts call, written from how they call them. Scale is kept but does not enter the pose.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Setting the parent keeps the world pose.
        /// </summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (ReferenceEquals(value, m_Parent)) return;
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                AttachTo(value);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform root { get { return m_Parent is null ? this : m_Parent.root; } }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value.Normalized(); } }

        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return m_Parent is null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * m_LocalPosition; }
            set { m_LocalPosition = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = (m_Parent is null ? value.Normalized() : Quaternion.Inverse(m_Parent.rotation) * value.Normalized()).Normalized(); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Matches only a direct child by its exact name; Unity's Find also takes a slash-separated
        /// path into deeper descendants.
        /// </summary>
        public Transform Find(string n)
        {
            return children.Find(child => child.name == n);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        public void Translate(float x, float y, float z)
        {
            position = position + rotation * new Vector3(x, y, z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        /// <summary>
        /// Moves this under <paramref name="newParent"/> as its last child, keeping the local pose.
        /// </summary>
        internal void AttachTo(Transform newParent)
        {
            if (!(m_Parent is null)) m_Parent.children.Remove(this);
            m_Parent = newParent;
            if (!(newParent is null)) newParent.children.Add(this);
        }
    }

    /// <summary>
    /// Adds nothing to Transform here, unlike Unity's RectTransform, which carries anchors, pivot
    /// and size.
    /// </summary>
    public class RectTransform : Transform { }
}
