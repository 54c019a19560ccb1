// Stand-in for UnityEngine.Transform and RectTransform (engine stand-in, see README): the hierarchy,
// local values, and world values computed through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            // Unity logs a warning when a RectTransform's parent is set through this property.
            // This stub does not.
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public virtual Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(m_Parent, null) ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = ReferenceEquals(m_Parent, null) ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = ReferenceEquals(m_Parent, null) ? value : Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Scales are multiplied per axis, with rotation ignored. Unity derives lossyScale from
            // the world matrix, so the two differ when a rotated ancestor scales unevenly.
            get { return ReferenceEquals(m_Parent, null) ? m_LocalScale : Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        // A point in this transform's space to world space.
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + m_LocalRotation * Scale(m_LocalScale, point);
            return ReferenceEquals(m_Parent, null) ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = ReferenceEquals(m_Parent, null) ? point : m_Parent.InverseTransformPoint(point);
            return Scale(Reciprocal(m_LocalScale), Inverse(m_LocalRotation) * (p - localPosition));
        }

        public void Rotate(Vector3 eulerAngles)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            GameObject go = m_GameObject;
            if (ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            for (Transform t = parent; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + go.name + " a child of itself or of its children.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool was = go.activeInHierarchy;
            if (ReferenceEquals(m_Parent, null))
            {
                Engine.RemoveRef(Engine.s_Roots, go);
            }
            else
            {
                Engine.RemoveRef(m_Parent.m_Children, this);
            }
            m_Parent = parent;
            if (ReferenceEquals(parent, null))
            {
                if (go.IsLive)
                {
                    Engine.s_Roots.Add(go);
                }
            }
            else
            {
                parent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                // This uses the same per-axis division as lossyScale. With rotated, unevenly
                // scaled parents, the local scale chosen here can differ from the one Unity picks.
                m_LocalScale = ReferenceEquals(parent, null) ? worldScale : Scale(worldScale, Reciprocal(parent.lossyScale));
            }
            if (go.IsLive && was != go.activeInHierarchy)
            {
                if (was)
                {
                    Engine.Deactivate(go);
                }
                else
                {
                    Engine.Activate(go);
                }
            }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                // Unity throws UnityException with this message. An ArgumentOutOfRangeException is
                // thrown here instead, so a catch for UnityException would miss it.
                throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            }
            return m_Children[index];
        }

        // A direct child by name, or a path "a/b" below this transform; inactive children too.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_Children)
                {
                    if (child.m_GameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (ReferenceEquals(next, null))
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        [Obsolete("FindChild has been deprecated. Use Find instead.")]
        public Transform FindChild(string name)
        {
            return Find(name);
        }

        List<Transform> Siblings
        {
            get
            {
                if (!ReferenceEquals(m_Parent, null))
                {
                    return m_Parent.m_Children;
                }
                List<Transform> roots = new List<Transform>();
                if (Engine.IndexOfRef(Engine.s_Roots, m_GameObject) >= 0)
                {
                    foreach (GameObject go in Engine.s_Roots)
                    {
                        roots.Add(go.m_Transform);
                    }
                }
                else
                {
                    roots.Add(this);
                }
                return roots;
            }
        }

        public int GetSiblingIndex()
        {
            return Engine.IndexOfRef(Siblings, this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            Engine.RemoveRef(siblings, this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
            if (ReferenceEquals(m_Parent, null) && Engine.IndexOfRef(Engine.s_Roots, m_GameObject) >= 0)
            {
                Engine.s_Roots.Clear();
                foreach (Transform t in siblings)
                {
                    Engine.s_Roots.Add(t.m_GameObject);
                }
            }
        }

        // Children by index, as Unity does: a child moved away during the loop shifts the rest.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_Children.Count; i++)
            {
                yield return m_Children[i];
            }
        }

        internal virtual void CopyFrom(Transform source)
        {
            m_LocalPosition = source.m_LocalPosition;
            m_LocalRotation = source.m_LocalRotation;
            m_LocalScale = source.m_LocalScale;
        }

        static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static Vector3 Reciprocal(Vector3 v)
        {
            return new Vector3(v.x == 0f ? 0f : 1f / v.x, v.y == 0f ? 0f : 1f / v.y, v.z == 0f ? 0f : 1f / v.z);
        }

        static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }
    }

    // The rect is the size (sizeDelta plus the anchors' share of the parent's size) around the pivot;
    // anchoredPosition is the pivot's offset from the anchor point, so localPosition follows from it.
    public class RectTransform : Transform
    {
        public enum Edge
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Bottom = 3
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        Vector2 m_AnchoredPosition;
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return m_AnchoredPosition; }
            set { m_AnchoredPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 anchor = AnchorPoint();
                return new Vector3(anchor.x + m_AnchoredPosition.x, anchor.y + m_AnchoredPosition.y, m_LocalPosition.z);
            }
            set
            {
                Vector2 anchor = AnchorPoint();
                m_AnchoredPosition = new Vector2(value.x - anchor.x, value.y - anchor.y);
                m_LocalPosition = new Vector3(0f, 0f, value.z);
            }
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float anchor = end ? 1f : 0f;
            SetAxis(ref m_AnchorMin, axis, anchor);
            SetAxis(ref m_AnchorMax, axis, anchor);
            SetAxis(ref m_SizeDelta, axis, size);
            float pivot = axis == 0 ? m_Pivot.x : m_Pivot.y;
            SetAxis(ref m_AnchoredPosition, axis, end ? -inset - size * (1f - pivot) : inset + size * pivot);
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 parentSize = ParentSize();
            float stretch = i == 0 ? (m_AnchorMax.x - m_AnchorMin.x) * parentSize.x : (m_AnchorMax.y - m_AnchorMin.y) * parentSize.y;
            SetAxis(ref m_SizeDelta, i, size - stretch);
        }

        static void SetAxis(ref Vector2 v, int axis, float value)
        {
            if (axis == 0)
            {
                v.x = value;
            }
            else
            {
                v.y = value;
            }
        }

        Vector2 ParentSize()
        {
            RectTransform p = m_Parent as RectTransform;
            return ReferenceEquals(p, null) ? Vector2.zero : p.Size();
        }

        Vector2 Size()
        {
            Vector2 parentSize = ParentSize();
            return new Vector2(m_SizeDelta.x + (m_AnchorMax.x - m_AnchorMin.x) * parentSize.x, m_SizeDelta.y + (m_AnchorMax.y - m_AnchorMin.y) * parentSize.y);
        }

        // The anchor reference point in the parent's space.
        Vector2 AnchorPoint()
        {
            RectTransform p = m_Parent as RectTransform;
            if (ReferenceEquals(p, null))
            {
                return Vector2.zero;
            }
            Rect r = p.rect;
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(r.x + ax * r.width, r.y + ay * r.height);
        }

        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            RectTransform r = source as RectTransform;
            if (!ReferenceEquals(r, null))
            {
                m_AnchoredPosition = r.m_AnchoredPosition;
                m_SizeDelta = r.m_SizeDelta;
                m_AnchorMin = r.m_AnchorMin;
                m_AnchorMax = r.m_AnchorMax;
                m_Pivot = r.m_Pivot;
            }
        }
    }
}
