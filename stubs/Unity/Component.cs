// Stand-in for UnityEngine.Component and Behaviour (engine stand-in, see README).
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
