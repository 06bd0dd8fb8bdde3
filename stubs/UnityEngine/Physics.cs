// Stands in for Unity's physics queries: Physics.Raycast/RaycastAll against the colliders in the
// scene (box, sphere, capsule and CharacterController shapes, real ray maths), RaycastHit, the
// collider components and Rigidbody. There is no simulation: nothing falls or collides, and
// CharacterController.Move just moves.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;

        public Collider collider { get { return m_Collider; } }
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
        public Rigidbody rigidbody { get { return m_Collider == null ? null : m_Collider.GetComponent<Rigidbody>(); } }
    }

    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int AllLayers = -1;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            if (hits.Length == 0)
            {
                hitInfo = default(RaycastHit);
                return false;
            }
            hitInfo = hits.OrderBy(h => h.distance).First();
            return true;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, float distance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, distance, layerMask);
        }

        public static bool Raycast(Ray ray, float distance)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0)
                    continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled)
                        continue;
                    RaycastHit hit;
                    if (c.Raycast(ray, out hit, distance))
                        hits.Add(hit);
                }
            }
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance)
        {
            return RaycastAll(ray, distance, DefaultRaycastLayers);
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layermask)
        {
            return RaycastAll(new Ray(origin, direction), distance, layermask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0)
                    continue;
                foreach (Collider c in go.GetComponents<Collider>())
                    if (c.enabled && Vector3.Distance(c.ClosestCenter(position), position) <= radius + c.BoundingRadius)
                        found.Add(c);
            }
            return found.ToArray();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
        }

        // Ray against a sphere in world space; t is the distance along the (unit) ray direction.
        internal static bool RaySphere(Ray ray, Vector3 center, float radius, out float t)
        {
            Vector3 oc = ray.origin - center;
            float b = Vector3.Dot(oc, ray.direction);
            float c = oc.sqrMagnitude - radius * radius;
            float disc = b * b - c;
            t = 0f;
            if (disc < 0f)
                return false;
            float s = Mathf.Sqrt(disc);
            t = -b - s;
            if (t < 0f)
                t = -b + s;
            if (t < 0f)
                return false;
            if (c < 0f)
                t = 0f;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default(RaycastHit);
            float t;
            Vector3 normal;
            if (!Intersect(ray, out t, out normal) || t > distance)
                return false;
            hitInfo.m_Collider = this;
            hitInfo.m_Distance = t;
            hitInfo.m_Point = ray.GetPoint(t);
            hitInfo.m_Normal = normal;
            return true;
        }

        internal virtual bool Intersect(Ray ray, out float t, out Vector3 normal)
        {
            t = 0f;
            normal = Vector3.zero;
            return false;
        }

        internal virtual Vector3 ClosestCenter(Vector3 p)
        {
            return transform.position;
        }

        internal virtual float BoundingRadius
        {
            get { return 0f; }
        }

        protected float MaxScale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        // A capsule of the given local center, height and radius along the local Y axis.
        protected bool IntersectCapsule(Ray ray, Vector3 localCenter, float height, float radius, out float t, out Vector3 normal)
        {
            float scale = MaxScale;
            float r = radius * scale;
            float half = Mathf.Max(0f, height * scale * 0.5f - r);
            Vector3 c = transform.TransformPoint(localCenter);
            Vector3 axis = transform.rotation * Vector3.up;
            Vector3 a = c - axis * half;
            Vector3 b = c + axis * half;
            // Closest approach between the ray and the segment a-b, sampled finely along the ray
            // near the segment, then refined against the sphere at that segment point.
            float best = float.PositiveInfinity;
            normal = Vector3.zero;
            for (int i = 0; i <= 16; i++)
            {
                Vector3 p = Vector3.Lerp(a, b, i / 16f);
                float ts;
                if (Physics.RaySphere(ray, p, r, out ts) && ts < best)
                {
                    best = ts;
                    normal = (ray.GetPoint(ts) - p).normalized;
                }
            }
            t = best;
            return !float.IsPositiveInfinity(best);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Intersect(Ray ray, out float t, out Vector3 normal)
        {
            // In the box's local space the box is axis aligned.
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformDirection(ray.direction);
            Vector3 s = transform.lossyScale;
            d = new Vector3(s.x == 0f ? 0f : d.x / s.x, s.y == 0f ? 0f : d.y / s.y, s.z == 0f ? 0f : d.z / s.z);
            Vector3 h = size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axisHit = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1E-8f)
                {
                    if (o[i] < -h[i] || o[i] > h[i])
                    {
                        t = 0f;
                        normal = Vector3.zero;
                        return false;
                    }
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i];
                float t2 = (h[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    axisHit = i;
                }
                tmax = Mathf.Min(tmax, t2);
            }
            normal = Vector3.zero;
            t = 0f;
            if (tmin > tmax || tmax < 0f)
                return false;
            t = Mathf.Max(0f, tmin);
            Vector3 n = Vector3.zero;
            n[axisHit] = d[axisHit] > 0f ? -1f : 1f;
            normal = transform.TransformDirection(n).normalized;
            return true;
        }

        internal override float BoundingRadius
        {
            get { return Vector3.Scale(size, transform.lossyScale).magnitude * 0.5f; }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        internal override bool Intersect(Ray ray, out float t, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            bool hit = Physics.RaySphere(ray, c, radius * MaxScale, out t);
            normal = hit ? (ray.GetPoint(t) - c).normalized : Vector3.zero;
            return hit;
        }

        internal override float BoundingRadius
        {
            get { return radius * MaxScale; }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override bool Intersect(Ray ray, out float t, out Vector3 normal)
        {
            return IntersectCapsule(ray, center, height, radius, out t, out normal);
        }

        internal override float BoundingRadius
        {
            get { return Mathf.Max(radius, height * 0.5f) * MaxScale; }
        }
    }

    public class MeshCollider : Collider
    {
    }

    /// <summary>A capsule collider that moves where it is told (no sliding against walls).</summary>
    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; } = Vector3.zero;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; private set; } = true;
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get { return CollisionFlags.None; } }

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.None;
        }

        public bool SimpleMove(Vector3 speed)
        {
            Move(speed * Time.deltaTime);
            return true;
        }

        internal override bool Intersect(Ray ray, out float t, out Vector3 normal)
        {
            return IntersectCapsule(ray, center, height, radius, out t, out normal);
        }

        internal override float BoundingRadius
        {
            get { return Mathf.Max(radius, height * 0.5f) * MaxScale; }
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force) { }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
        public void Sleep() { }
        public void WakeUp() { }
    }
}
