// Stands in for Unity's physics queries: Physics.Raycast/RaycastAll against the colliders in the
// scene (BoxCollider and the CharacterController's capsule, real ray maths), RaycastHit and the
// collider components. There is no simulation: nothing falls or collides.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Physics.Raycast and RaycastAll go through every active scene object whose layer bit is set
    /// in the mask, ask each enabled Collider to intersect the ray through its Intersect override,
    /// and collect the hits, with Raycast keeping the nearest one. RaycastHit here has no normal
    /// property, unlike Unity's, even though Collider.Raycast fills in a normal.
    /// </summary>
    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;

        public Collider collider { get { return m_Collider; } }
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
    }

    public static class Physics
    {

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
                    // A ray that starts inside a box or capsule is reported here as a hit at
                    // distance 0, unlike Unity, whose raycasts do not detect colliders that
                    // contain the ray origin.
                    if (c.Raycast(ray, out hit, distance))
                        hits.Add(hit);
                }
            }
            return hits.ToArray();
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

        internal bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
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
            // A collider type that does not override this is never hit by rays in this stub,
            // unlike Unity, where sphere and mesh colliders are hit too.
            return false;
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

    }

    /// <summary>The character's capsule (upright, of radius and height about center) for ray queries.</summary>
    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; } = Vector3.zero;

        internal override bool Intersect(Ray ray, out float t, out Vector3 normal)
        {
            return IntersectCapsule(ray, center, height, radius, out t, out normal);
        }

    }

}
