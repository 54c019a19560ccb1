// Stand-in for UnityEngine.Transform and RectTransform (engine stand-in, see README).
namespace UnityEngine
{
    public class Transform : Component
    {
    }

    public class RectTransform : Transform
    {
    }
}
