// Stand-in for UnityEngine.Object (engine stand-in, see README): named engine objects, Instantiate, Destroy.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
    }
}
