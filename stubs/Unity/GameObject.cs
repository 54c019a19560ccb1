// Stand-in for UnityEngine.GameObject (engine stand-in, see README): name, tag, active state, components, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal readonly Transform m_Transform;
        internal bool m_ActiveSelf = true;
        // A template (a loaded prefab or a copy being built) is outside the scene: no messages, not found.
        internal bool m_IsTemplate;
        internal bool m_DontDestroy;
        string m_Tag = "Untagged";

        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_IsTemplate = Engine.s_Building > 0;
            // Every object gets a RectTransform in this stub, unlike Unity, where a GameObject
            // made with new gets a plain Transform.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!m_IsTemplate)
            {
                Engine.s_Roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is kept in this stub, unlike Unity, which throws when the tag is not
            // defined in the project's tags.
            set { m_Tag = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        [Obsolete("Use activeSelf / activeInHierarchy / SetActive instead.")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        internal bool IsLive
        {
            get { return !m_IsTemplate && !m_Destroyed; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (IsLive && was != activeInHierarchy)
            {
                if (value)
                {
                    Engine.Activate(this);
                }
                else
                {
                    Engine.Deactivate(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType.IsInstanceOfType(m_Transform))
            {
                return m_Transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (IsLive && activeInHierarchy)
            {
                Engine.Awaken(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(this, found, includeInactive, false);
            }
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive, bool selfOnly)
        {
            foreach (Component c in go.m_Components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            if (selfOnly)
            {
                return;
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                if (includeInactive || child.m_GameObject.m_ActiveSelf)
                {
                    Collect(child.m_GameObject, found, includeInactive, false);
                }
            }
        }

        public void SendMessage(string methodName, object value)
        {
            if (!Engine.Send(this, methodName, value))
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // By name, or by path "A/B" (B a child of an object named A; a leading "/" means A is a root). Active objects only.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (go.name == parts[parts.Length - 1] && MatchesPath(go, parts, name.StartsWith("/")))
                {
                    return go;
                }
            }
            return null;
        }

        static bool MatchesPath(GameObject go, string[] parts, bool fromRoot)
        {
            Transform t = go.m_Transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (ReferenceEquals(t, null) || t.m_GameObject.name != parts[i])
                {
                    return false;
                }
                t = t.m_Parent;
            }
            return !fromRoot || ReferenceEquals(t, null);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag with no active object gives null here, and an undefined tag does too, unlike
            // Unity, which throws for a tag that is not defined.
            return Engine.ActiveObjects().Find(go => go.m_Tag == tag);
        }
    }
}
