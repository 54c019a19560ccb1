// Stand-in for UnityEngine.Component and Behaviour (engine stand-in, see README): parts of a GameObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Parts of a game object that reach it through m_GameObject; transform gives null when that is
    /// unset, where Unity throws for a destroyed component, while the other members forward to the
    /// game object.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnabled;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        [Obsolete("Use gameObject.activeSelf / SetActive instead.")]
        public bool active
        {
            get { return m_GameObject.activeSelf; }
            set { m_GameObject.SetActive(value); }
        }

        [Obsolete("Use GetComponent<Renderer>() instead.")]
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { Engine.SetEnabled(this, value); }
        }
    }
}
