// Stands in for the engine's 2D physics: bodies and colliders hold their values, queries test collider bounds; each physics step
// moves the non-static bodies by their velocity, nothing more (no gravity, no continuous forces, no collisions).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4,
        FreezePosition = FreezePositionX | FreezePositionY, FreezeAll = FreezePosition | FreezeRotation
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static readonly HashSet<(int, int)> ignoredPairs = new HashSet<(int, int)>();
        static readonly bool[,] ignoredLayers = new bool[32, 32];

        static (int, int) Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) throw new ArgumentNullException(collider1 == null ? "collider1" : "collider2");
            if (ignore) ignoredPairs.Add(Key(collider1, collider2)); else ignoredPairs.Remove(Key(collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            return collider1 != null && collider2 != null && ignoredPairs.Contains(Key(collider1, collider2));
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayers[layer1, layer2]; }

        // The player loop's physics step: every non-static body on an active object moves by velocity × step, frozen axes kept.
        internal static void Step(float step)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body.bodyType == RigidbodyType2D.Static) continue;
                Vector2 d = body.velocity * step;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) d.x = 0f;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) d.y = 0f;
                if (d != Vector2.zero) body.position += d;
            }
        }

        // The colliders a query may find: enabled, on an active object, on a layer of the mask.
        static IEnumerable<Collider2D> Candidates(int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy
                && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Candidates(layerMask))
            {
                Bounds b = c.bounds;
                if (RayBox(origin, dir, b.min, b.max, out float t, out Vector2 normal) && t <= distance)
                    hits.Add(new RaycastHit2D(c, origin + dir * t, normal, t, float.IsInfinity(distance) ? 0f : t / distance));
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool RayBox(Vector2 o, Vector2 d, Vector2 min, Vector2 max, out float tHit, out Vector2 normal)
        {
            float tMin = 0f, tMax = float.PositiveInfinity;
            normal = Vector2.zero;
            tHit = 0f;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = i == 0 ? min.x : min.y, hi = i == 0 ? max.x : max.y;
                if (Mathf.Abs(di) < 1e-8f)
                {
                    if (oi < lo || oi > hi) return false;
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                float sign = -1f;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1f; }
                if (t1 > tMin) { tMin = t1; normal = i == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign); }
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            tHit = tMin;
            return true;
        }

        static bool CircleHitsBox(Vector2 p, float r, Bounds b)
        {
            float dx = p.x - Mathf.Clamp(p.x, b.min.x, b.max.x), dy = p.y - Mathf.Clamp(p.y, b.min.y, b.max.y);
            return dx * dx + dy * dy <= r * r;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Candidates(layerMask).Where(c => CircleHitsBox(point, radius, c.bounds)).ToArray();
        }

        /// <summary>
        /// Private here, while Unity's Physics2D.OverlapAreaAll is public.
        /// </summary>
        static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
        {
            Vector2 min = Vector2.Min(pointA, pointB), max = Vector2.Max(pointA, pointB);
            return Candidates(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                return b.min.x <= max.x && b.max.x >= min.x && b.min.y <= max.y && b.max.y >= min.y;
            }).ToArray();
        }

        public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask = DefaultRaycastLayers)
        {
            var found = OverlapAreaAll(pointA, pointB, layerMask);
            int n = Math.Min(found.Length, results.Length);
            Array.Copy(found, results, n);
            return n;
        }
    }

    public struct RaycastHit2D
    {
        Collider2D m_Collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public float fraction;

        public RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance, float fraction)
        {
            m_Collider = collider; this.point = point; this.normal = normal; this.distance = distance; this.fraction = fraction;
        }

        public Collider2D collider { get { return m_Collider; } }
        public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints2D constraints;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            // The transform moves at once here, while in Unity a new Rigidbody2D.position reaches
            // the transform only after the next physics step.
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, value); }
        }

        // An impulse changes the velocity at once; a continuous force would need a simulation step and is dropped.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse && bodyType == RigidbodyType2D.Dynamic && mass > 0f) velocity += force / mass;
        }

        /// <summary>
        /// The position is ignored, so no torque arises, while in Unity a force applied off the
        /// centre of mass also spins the body.
        /// </summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force) { AddForce(force, mode); }
        /// <summary>
        /// Empty: angularVelocity stays as it is, while Unity's AddTorque changes it (at once in
        /// Impulse mode).
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        protected Vector2 Scale2 { get { var s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        protected Vector2 Center { get { return (Vector2)transform.position + Vector2.Scale(offset, Scale2); } }
        protected virtual Vector2 LocalSize { get { return Vector2.zero; } }

        /// <summary>
        /// Rotation is ignored: the box sits at the offset position, scaled by the absolute lossy
        /// scale, while Unity's bounds enclose the rotated shape. For example, a 1×1 box turned 45°
        /// still gives 1×1 bounds here, where Unity's would be about 1.41×1.41.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(Center, Vector2.Scale(LocalSize, Scale2)); } }

    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Vector2 LocalSize { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Each axis is scaled on its own by Scale2, so a scale of (2, 1) turns a 0.5 radius into
        /// 2×1 bounds, while Unity scales a circle by the larger axis scale and keeps it round.
        /// </summary>
        protected override Vector2 LocalSize { get { return new Vector2(radius * 2f, radius * 2f); } }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        public override Bounds bounds
        {
            get
            {
                if (points == null || points.Length == 0) return new Bounds(Center, Vector3.zero);
                Vector2 s = Scale2, min = Vector2.Scale(points[0], s), max = min;
                foreach (var p in points) { min = Vector2.Min(min, Vector2.Scale(p, s)); max = Vector2.Max(max, Vector2.Scale(p, s)); }
                return new Bounds(Center + (min + max) / 2f, max - min);
            }
        }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    public class HingeJoint2D : AnchoredJoint2D { }
    public class DistanceJoint2D : AnchoredJoint2D { }
    public class AreaEffector2D : Behaviour { }

    // Built by whoever reports a contact (the host or a test): the other object's collider and the relative velocity.
    public class Collision2D
    {
        public Collision2D(Collider2D collider, Vector2 relativeVelocity = default(Vector2)) { this.collider = collider; this.relativeVelocity = relativeVelocity; }
        public Collider2D collider { get; }
        public Vector2 relativeVelocity { get; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public struct ContactPoint { public Vector3 point; public Vector3 normal; }

    public class Collision
    {
        public Collision(ContactPoint[] contacts) { this.contacts = contacts; }
        public ContactPoint[] contacts { get; }
    }
}
