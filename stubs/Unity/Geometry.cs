// Stand-in for UnityEngine.Rect and Bounds (engine stand-in, see README).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Rect keeps its four values as plain fields; Bounds keeps center and size, and min and max
    /// are derived on each read, e.g. center 0 and size (2,2,2) give min (-1,-1,-1).
    /// </summary>
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 size
        {
            get { return new Vector2(width, height); }
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min
        {
            get { return center - size / 2f; }
        }

        public Vector3 max
        {
            get { return center + size / 2f; }
        }

        // Slab test; distance is along the ray from its origin, 0 when the origin is inside.
        public bool IntersectRay(Ray ray, out float distance)
        {
            float near = 0f, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return false;
                    continue;
                }

                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return false;
            }

            distance = near;
            return true;
        }
    }
}
