// Stand-in for the Unity engine: physics (colliders as world-space boxes, rays, Physics.Raycast).
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>
    /// A collider is hit as the world-space box around its local box.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        protected abstract Bounds LocalBounds { get; }

        /// <summary>
        /// The world-space box around the corners of the local box, moved by the transform and its parents.
        /// </summary>
        public Bounds bounds
        {
            // Unlike Unity, which gives an empty box for a disabled collider or for an object
            // inactive in the hierarchy, this stub computes the box either way. Raycast skips
            // those colliders itself.
            get
            {
                var t = transform;
                Vector3 scale = t.localScale;
                for (var p = t.parent; p != null; p = p.parent)
                    scale = new Vector3(scale.x * p.localScale.x, scale.y * p.localScale.y, scale.z * p.localScale.z);
                Bounds local = LocalBounds;
                Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    float x = (i & 1) == 0 ? local.min.x : local.max.x;
                    float y = (i & 2) == 0 ? local.min.y : local.max.y;
                    float z = (i & 4) == 0 ? local.min.z : local.max.z;
                    Vector3 c = t.position + t.right * (x * scale.x) + t.up * (y * scale.y) + t.forward * (z * scale.z);
                    min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
                    max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    /// <summary>
    /// The unit box around the object's origin.
    /// </summary>
    public class BoxCollider : Collider
    {
        /// <summary>
        /// Here the box is always the unit box about the origin, while Unity's BoxCollider has a
        /// center and a size that can be set.
        /// </summary>
        protected override Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.one);
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider of an active object whose box the ray enters from outside within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled || !collider.gameObject.activeInHierarchy)
                    continue;
                // The ray is tested against this axis-aligned world box, so a rotated collider is
                // hit anywhere in its enclosing box, while Unity tests the turned box itself.
                Bounds b = collider.bounds;
                float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
                float near = 0f, far = maxDistance;
                int axis = -1;
                float sign = 0f;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (d[i] == 0f)
                    {
                        miss = o[i] < min[i] || o[i] > max[i];
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    float enter = Math.Min(t1, t2), exit = Math.Max(t1, t2);
                    if (enter > near)
                    {
                        near = enter;
                        axis = i;
                        sign = -Math.Sign(d[i]);
                    }
                    far = Math.Min(far, exit);
                    miss = near > far;
                }
                if (miss || axis < 0 || (found && near >= hitInfo.distance))
                    continue;
                found = true;
                var normal = new float[3];
                normal[axis] = sign;
                hitInfo = new RaycastHit
                {
                    point = ray.GetPoint(near),
                    normal = new Vector3(normal[0], normal[1], normal[2]),
                    distance = near,
                    collider = collider
                };
            }
            return found;
        }
    }
}
