// Stand-in for UnityEngine.MonoBehaviour (engine stand-in, see README).
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
    }
}
