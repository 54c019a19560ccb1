// Stand-in for UnityEngine.GameObject (engine stand-in, see README).
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public Transform transform;
    }
}
