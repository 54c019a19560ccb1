// Stand-in for UnityEngine.Ray, RaycastHit, Physics, Collider, BoxCollider and BoxCollider2D (engine stand-in, see README).
// No physics engine: a ray is tested against the axis-aligned world boxes of the colliders on active objects
// (position and scale from the transforms, rotation ignored).
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            direction.Normalize();
            this.direction = direction;
        }
    }

    /// <summary>
    /// In this stub only the collider is filled in, whereas Unity's RaycastHit also gives the
    /// point, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest collider the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            // This stub does not filter colliders by layer, unlike Unity, whose default Raycast
            // skips the Ignore Raycast layer.
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float distance;
                if (c.bounds.IntersectRay(ray, out distance) && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = c;
                }
            }

            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
                return new Bounds(c, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), size.z * Mathf.Abs(s.z)));
            }
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1f, 1f);

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0f);
                return new Bounds(c, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0f));
            }
        }
    }
}
