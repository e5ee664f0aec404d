// Stand-in for Unity's physics (Collider, SphereCollider, BoxCollider, Rigidbody, Collision,
// RaycastHit, Physics): spheres and axis-aligned boxes around their object's position, gravity,
// resting on a box below, and the enter messages. Not PhysX: bodies do not push each other.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }
        public bool enabled { get; set; } = true;

        /// <summary>
        /// The half extents of the box that bounds the shape grown by margin.
        /// </summary>
        internal abstract Vector3 Extents(float margin);

        /// <summary>
        /// The distance from point to the shape around center, 0 inside it.
        /// </summary>
        internal abstract float DistanceTo(Vector3 point, Vector3 center);

        /// <summary>
        /// Where a segment from start along unit direction first meets the shape around center
        /// grown by margin, as a distance along it; -1 when it does not within length.
        /// </summary>
        internal abstract float Sweep(Vector3 start, Vector3 direction, float length, float margin, Vector3 center);
    }

    public sealed class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector3 Extents(float margin)
        {
            return Vector3.one * (radius + margin);
        }

        internal override float DistanceTo(Vector3 point, Vector3 center)
        {
            return Math.Max(0f, Vector3.Distance(point, center) - radius);
        }

        internal override float Sweep(Vector3 start, Vector3 direction, float length, float margin, Vector3 center)
        {
            Vector3 offset = start - center;
            float r = radius + margin;
            float b = Vector3.Dot(offset, direction);
            float c = Vector3.Dot(offset, offset) - r * r;
            if (c <= 0f)
            {
                return 0f;
            }
            float discriminant = b * b - c;
            if (discriminant < 0f)
            {
                return -1f;
            }
            float t = -b - (float)Math.Sqrt(discriminant);
            return t >= 0f && t <= length ? t : -1f;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 Extents(float margin)
        {
            return size / 2f + Vector3.one * margin;
        }

        internal override float DistanceTo(Vector3 point, Vector3 center)
        {
            Vector3 e = Extents(0f);
            Vector3 d = point - center;
            return new Vector3(Math.Max(0f, Math.Abs(d.x) - e.x), Math.Max(0f, Math.Abs(d.y) - e.y), Math.Max(0f, Math.Abs(d.z) - e.z)).magnitude;
        }

        internal override float Sweep(Vector3 start, Vector3 direction, float length, float margin, Vector3 center)
        {
            Vector3 e = Extents(margin);
            float enter = 0f;
            float exit = length;
            bool meets = Slab(start.x - center.x, direction.x, e.x, ref enter, ref exit) && Slab(start.y - center.y, direction.y, e.y, ref enter, ref exit) && Slab(start.z - center.z, direction.z, e.z, ref enter, ref exit);
            return meets && enter <= exit ? enter : -1f;
        }

        /// <summary>
        /// Narrows enter and exit to where the segment lies within one axis of the box.
        /// </summary>
        static bool Slab(float from, float along, float half, ref float enter, ref float exit)
        {
            if (Math.Abs(along) < 1e-9f)
            {
                return Math.Abs(from) <= half;
            }
            float t1 = (-half - from) / along;
            float t2 = (half - from) / along;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return true;
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    public sealed class Rigidbody : Component
    {
        [NonSerialized]
        Vector3 m_Force;

        public Vector3 velocity { get; set; }
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        /// <summary>
        /// A force acts over the next physics step, an impulse changes the velocity at once; the
        /// mass is 1.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse)
            {
                velocity += force;
            }
            else
            {
                m_Force += force;
            }
        }

        /// <summary>
        /// Pushes away from the explosion, seen upwardsModifier below its position, with a force
        /// that falls from explosionForce at the centre to 0 at explosionRadius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(direction * explosionForce * falloff, mode);
        }

        /// <summary>
        /// Gravity, forces and drag, then the move; a body falling onto the top of a solid box
        /// rests there with velocity.y exactly 0.
        /// </summary>
        internal void Step(float dt, List<Collider> colliders)
        {
            Vector3 v = velocity + m_Force * dt;
            m_Force = Vector3.zero;
            if (useGravity)
            {
                v += new Vector3(0f, -9.81f, 0f) * dt;
            }
            v *= Math.Max(0f, 1f - drag * dt);
            Collider own = GetComponent<Collider>();
            float below = own ? own.Extents(0f).y : 0f;
            Vector3 before = transform.position;
            Vector3 after = before + v * dt;
            foreach (Collider ground in colliders)
            {
                BoxCollider box = ground as BoxCollider;
                if (box && !box.isTrigger && box.gameObject != gameObject && v.y <= 0f)
                {
                    Vector3 e = box.Extents(0f);
                    Vector3 center = box.transform.position;
                    float top = center.y + e.y;
                    if (Math.Abs(after.x - center.x) <= e.x && Math.Abs(after.z - center.z) <= e.z && before.y - below >= top - 0.01f && after.y - below < top)
                    {
                        after.y = top + below;
                        v.y = 0f;
                    }
                }
            }
            velocity = v;
            transform.position = after;
        }
    }

    public class Collision
    {
        readonly Collider m_Other;

        internal Collision(Collider other)
        {
            m_Other = other;
        }

        public Transform transform
        {
            get { return m_Other.transform; }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> g_Touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Every collider made, prefabs' too; a query looks at the enabled ones in the scene.
        /// </summary>
        internal static readonly List<Collider> g_Colliders = new List<Collider>();

        static List<Collider> Colliders()
        {
            return g_Colliders.FindAll(c => c.enabled && c.gameObject.inScene && c.gameObject.activeInHierarchy);
        }

        internal static void Clear()
        {
            g_Touching.Clear();
            g_Colliders.Clear();
        }

        /// <summary>
        /// Moves the bodies, then sends OnTriggerEnter or OnCollisionEnter to both objects of each
        /// pair that starts to overlap, one of them with a Rigidbody.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders();
            foreach (Rigidbody body in Engine.Active<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    body.Step(dt, colliders);
                }
            }
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()) && Overlap(a, b))
                    {
                        (Collider, Collider) pair = (a, b);
                        touching.Add(pair);
                        if (!g_Touching.Contains(pair))
                        {
                            Enter(a, b);
                        }
                    }
                }
            }
            g_Touching = touching;
        }

        static void Enter(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendMessage(a.gameObject, "OnTriggerEnter", b);
                Engine.SendMessage(b.gameObject, "OnTriggerEnter", a);
            }
            else
            {
                Engine.SendMessage(a.gameObject, "OnCollisionEnter", new Collision(b));
                Engine.SendMessage(b.gameObject, "OnCollisionEnter", new Collision(a));
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca = a.transform.position;
            Vector3 cb = b.transform.position;
            if (a is SphereCollider)
            {
                return b.DistanceTo(ca, cb) <= ((SphereCollider)a).radius;
            }
            if (b is SphereCollider)
            {
                return a.DistanceTo(cb, ca) <= ((SphereCollider)b).radius;
            }
            Vector3 d = ca - cb;
            Vector3 e = a.Extents(0f) + b.Extents(0f);
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
        }

        /// <summary>
        /// The nearest collider on the line; one that holds the start point is not hit.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return SphereCast(start, 0f, end - start, out hitInfo, Vector3.Distance(start, end));
        }

        /// <summary>
        /// The nearest collider that a sphere moving from origin along direction meets; one that
        /// the sphere overlaps at the start is not hit.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            float length = direction == Vector3.zero ? 0f : maxDistance;
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Collider collider in Colliders())
            {
                Vector3 center = collider.transform.position;
                if (collider.DistanceTo(origin, center) > radius)
                {
                    float t = collider.Sweep(origin, direction.normalized, length, radius, center);
                    if (t >= 0f && (!hit || t < hitInfo.distance))
                    {
                        hit = true;
                        hitInfo = Hit(collider, t);
                    }
                }
            }
            return hit;
        }

        /// <summary>
        /// Every collider that a sphere moving from origin along direction meets, those it
        /// overlaps at the start included with distance 0.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            float length = direction == Vector3.zero ? 0f : maxDistance;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Colliders())
            {
                Vector3 center = collider.transform.position;
                float t = collider.DistanceTo(origin, center) <= radius ? 0f : collider.Sweep(origin, direction.normalized, length, radius, center);
                if (t >= 0f)
                {
                    hits.Add(Hit(collider, t));
                }
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().FindAll(c => c.DistanceTo(position, c.transform.position) <= radius).ToArray();
        }

        static RaycastHit Hit(Collider collider, float distance)
        {
            RaycastHit hit = new RaycastHit();
            hit.collider = collider;
            hit.transform = collider.transform;
            hit.distance = distance;
            return hit;
        }
    }
}
