// Stand-in for Unity's 2D physics: bodies moved by velocity, forces and gravity each fixed step (no solver; a jointed body stays put), casts and overlaps against circle and box colliders, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Vector2 centroid { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    [Serializable]
    public struct JointAngleLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    public sealed class Rigidbody2D : Component
    {
        internal Vector2 _force;
        internal float _torque;
        internal Vector2? _movePosition;
        internal float? _moveRotation;
        /// <summary>
        /// Only Sleep, AddForce, AddTorque and WakeUp change this, so a body never falls asleep by
        /// itself when at rest and assigning velocity does not wake it, whereas Unity both puts
        /// idle bodies to sleep and wakes a body whose velocity is set.
        /// </summary>
        private bool _sleeping;

        public Rigidbody2D()
        {
            Physics2D.Register(this);
        }

        public Vector2 velocity { get; set; }
        [SerializeField] private float m_Mass = 1f;
        [SerializeField] private float m_LinearDrag;

        public float mass { get { return m_Mass; } set { m_Mass = value; } }
        internal float angularVelocity { get; set; }
        internal float gravityScale { get; set; } = 1f;
        public float drag { get { return m_LinearDrag; } set { m_LinearDrag = value; } }
        public bool isKinematic { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }

        internal bool IsSleeping()
        {
            return _sleeping;
        }

        public void Sleep()
        {
            _sleeping = true;
            velocity = Vector2.zero;
            angularVelocity = 0f;
        }

        public void WakeUp()
        {
            _sleeping = false;
        }

        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic)
            {
                return;
            }
            _sleeping = false;
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / mass;
            }
            else
            {
                _force += force;
            }
        }

        public void AddTorque(float torque)
        {
            if (isKinematic)
            {
                return;
            }
            _sleeping = false;
            _torque += torque;
        }

        /// <summary>Takes effect in the next physics step.</summary>
        public void MovePosition(Vector2 position)
        {
            _movePosition = position;
        }

        public void MoveRotation(float angle)
        {
            _moveRotation = angle;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        protected Collider2D()
        {
            Physics2D.Register(this);
        }

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal Vector2 WorldCenter => transform.TransformPoint(offset);

        internal bool IsLive => this && enabled && gameObject.activeInHierarchy;

        /// <summary>Axis-aligned world bounds, for the broad phase.</summary>
        internal abstract Rect WorldBounds();

        /// <summary>The point of this collider nearest to p, and whether p lies inside it.</summary>
        internal abstract Vector2 ClosestPoint(Vector2 p, out bool inside);

        /// <summary>The first distance along the ray at which a circle of that radius touches this collider, or -1.</summary>
        internal abstract float SweepCircle(Vector2 origin, Vector2 direction, float radius, float maxDistance);

        internal bool OverlapsCircle(Vector2 center, float radius)
        {
            Vector2 p = ClosestPoint(center, out bool inside);
            return inside || (p - center).sqrMagnitude < radius * radius;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
            }
        }

        internal override Rect WorldBounds()
        {
            float r = WorldRadius;
            Vector2 c = WorldCenter;
            return new Rect(c.x - r, c.y - r, 2f * r, 2f * r);
        }

        internal override Vector2 ClosestPoint(Vector2 p, out bool inside)
        {
            Vector2 c = WorldCenter;
            float r = WorldRadius;
            Vector2 d = p - c;
            inside = d.sqrMagnitude <= r * r;
            return inside ? p : c + d.normalized * r;
        }

        internal override float SweepCircle(Vector2 origin, Vector2 direction, float radius, float maxDistance)
        {
            return Physics2D.RayCircle(origin, direction, WorldCenter, WorldRadius + radius, maxDistance);
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = Vector2.one;

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        /// <summary>Centre, half extents and axes of the box in the world.</summary>
        private void WorldBox(out Vector2 center, out Vector2 half, out Vector2 axisX, out Vector2 axisY)
        {
            Vector3 scale = transform.lossyScale;
            center = WorldCenter;
            half = new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y)) * 0.5f;
            axisX = ((Vector2)transform.right).normalized;
            axisY = new Vector2(-axisX.y, axisX.x);
        }

        internal override Rect WorldBounds()
        {
            WorldBox(out Vector2 c, out Vector2 h, out Vector2 ax, out Vector2 ay);
            float ex = Mathf.Abs(ax.x) * h.x + Mathf.Abs(ay.x) * h.y;
            float ey = Mathf.Abs(ax.y) * h.x + Mathf.Abs(ay.y) * h.y;
            return new Rect(c.x - ex, c.y - ey, 2f * ex, 2f * ey);
        }

        internal override Vector2 ClosestPoint(Vector2 p, out bool inside)
        {
            WorldBox(out Vector2 c, out Vector2 h, out Vector2 ax, out Vector2 ay);
            Vector2 d = p - c;
            float lx = Vector2.Dot(d, ax);
            float ly = Vector2.Dot(d, ay);
            inside = Mathf.Abs(lx) <= h.x && Mathf.Abs(ly) <= h.y;
            if (inside)
            {
                return p;
            }
            lx = Mathf.Clamp(lx, -h.x, h.x);
            ly = Mathf.Clamp(ly, -h.y, h.y);
            return c + ax * lx + ay * ly;
        }

        internal override float SweepCircle(Vector2 origin, Vector2 direction, float radius, float maxDistance)
        {
            WorldBox(out Vector2 c, out Vector2 h, out Vector2 ax, out Vector2 ay);
            Vector2 d = origin - c;
            var o = new Vector2(Vector2.Dot(d, ax), Vector2.Dot(d, ay));
            var dir = new Vector2(Vector2.Dot(direction, ax), Vector2.Dot(direction, ay));
            float best = -1f;
            Consider(ref best, Physics2D.RayBox(o, dir, new Vector2(h.x + radius, h.y), maxDistance));
            Consider(ref best, Physics2D.RayBox(o, dir, new Vector2(h.x, h.y + radius), maxDistance));
            for (int sx = -1; sx <= 1; sx += 2)
            {
                for (int sy = -1; sy <= 1; sy += 2)
                {
                    Consider(ref best, Physics2D.RayCircle(o, dir, new Vector2(sx * h.x, sy * h.y), radius, maxDistance));
                }
            }
            return best;
        }

        private static void Consider(ref float best, float t)
        {
            if (t >= 0f && (best < 0f || t < best))
            {
                best = t;
            }
        }
    }

    public abstract class Joint2D : Behaviour
    {
        [SerializeField] private Rigidbody2D m_ConnectedRigidBody;
        [SerializeField] private bool m_EnableCollision;

        public Rigidbody2D connectedBody { get { return m_ConnectedRigidBody; } set { m_ConnectedRigidBody = value; } }
        public bool enableCollision { get { return m_EnableCollision; } set { m_EnableCollision = value; } }

        internal Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();

        internal bool IsLive => this && enabled && gameObject.activeInHierarchy;
    }

    public abstract class AnchoredJoint2D : Joint2D
    {
        [SerializeField] private Vector2 m_Anchor;
        [SerializeField] private Vector2 m_ConnectedAnchor;
        [SerializeField] private bool m_AutoConfigureConnectedAnchor = true;

        public Vector2 anchor { get { return m_Anchor; } set { m_Anchor = value; } }
        public Vector2 connectedAnchor { get { return m_ConnectedAnchor; } set { m_ConnectedAnchor = value; } }
        public bool autoConfigureConnectedAnchor { get { return m_AutoConfigureConnectedAnchor; } set { m_AutoConfigureConnectedAnchor = value; } }
    }

    public sealed class DistanceJoint2D : AnchoredJoint2D
    {
        [SerializeField] private float m_Distance = 1f;
        [SerializeField] private bool m_MaxDistanceOnly;

        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public bool maxDistanceOnly { get { return m_MaxDistanceOnly; } set { m_MaxDistanceOnly = value; } }
    }

    public sealed class HingeJoint2D : AnchoredJoint2D
    {
        [SerializeField] private bool m_UseLimits;
        [SerializeField] private JointAngleLimits2D m_AngleLimits;

        public bool useLimits { get { return m_UseLimits; } set { m_UseLimits = value; } }
        public JointAngleLimits2D limits { get { return m_AngleLimits; } set { m_AngleLimits = value; } }

        /// <summary>The angular speed of this body relative to the connected one, in degrees per second.</summary>
        public float jointSpeed
        {
            get
            {
                Rigidbody2D body = attachedRigidbody;
                float own = body != null ? body.angularVelocity : 0f;
                float other = connectedBody != null ? connectedBody.angularVelocity : 0f;
                return own - other;
            }
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        private const float ContactSlop = 1e-4f;

        private static readonly List<Rigidbody2D> _bodies = new List<Rigidbody2D>();
        private static readonly List<Collider2D> _colliders = new List<Collider2D>();
        private static readonly HashSet<long> _ignoredPairs = new HashSet<long>();
        private static Dictionary<long, bool> _contacts = new Dictionary<long, bool>();

        static Physics2D()
        {
            Engine.PhysicsStep += Simulate;
        }

        internal static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        internal static void Register(Rigidbody2D body)
        {
            _bodies.Add(body);
        }

        internal static void Register(Collider2D collider)
        {
            _colliders.Add(collider);
        }

        private static long PairKey(Object a, Object b)
        {
            long x = a.GetInstanceID();
            long y = b.GetInstanceID();
            return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            long key = PairKey(collider1, collider2);
            if (ignore)
            {
                _ignoredPairs.Add(key);
            }
            else
            {
                _ignoredPairs.Remove(key);
            }
        }

        private static IEnumerable<Collider2D> LiveColliders(int layerMask)
        {
            _colliders.RemoveAll(c => !c);
            return _colliders.Where(c => c.IsLive && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return OverlapCircleAll(point, radius, DefaultRaycastLayers);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return LiveColliders(layerMask).Where(c => c.OverlapsCircle(point, radius)).ToArray();
        }

        /// <summary>Sweeps a circle along the direction; the hits, nearest first, fill the array as far as it holds them.</summary>
        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var collider in LiveColliders(layerMask))
            {
                float t = collider.SweepCircle(origin, dir, radius, distance);
                if (t < 0f)
                {
                    continue;
                }
                Vector2 centroid = origin + dir * t;
                Vector2 point = collider.ClosestPoint(centroid, out bool inside);
                Vector2 normal = inside || (centroid - point).sqrMagnitude < 1e-12f ? -dir : (centroid - point).normalized;
                hits.Add(new RaycastHit2D
                {
                    collider = collider,
                    centroid = centroid,
                    point = inside ? centroid : point,
                    normal = normal,
                    distance = t,
                    fraction = float.IsInfinity(distance) || distance <= 0f ? 0f : t / distance
                });
            }
            int count = 0;
            foreach (var hit in hits.OrderBy(h => h.distance))
            {
                if (count >= results.Length)
                {
                    break;
                }
                results[count++] = hit;
            }
            return count;
        }

        /// <summary>The first t in [0, maxDistance] where origin + dir*t is within radius of center (0 when it starts inside), or -1.</summary>
        internal static float RayCircle(Vector2 origin, Vector2 dir, Vector2 center, float radius, float maxDistance)
        {
            Vector2 m = origin - center;
            float c = Vector2.Dot(m, m) - radius * radius;
            if (c <= 0f)
            {
                return 0f;
            }
            float b = Vector2.Dot(m, dir);
            if (b > 0f)
            {
                return -1f;
            }
            float discriminant = b * b - c;
            if (discriminant < 0f)
            {
                return -1f;
            }
            float t = -b - Mathf.Sqrt(discriminant);
            return t <= maxDistance ? t : -1f;
        }

        /// <summary>The first t in [0, maxDistance] where origin + dir*t is inside the centred box of these half extents, or -1.</summary>
        internal static float RayBox(Vector2 origin, Vector2 dir, Vector2 half, float maxDistance)
        {
            float tMin = 0f;
            float tMax = maxDistance;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y;
                float d = axis == 0 ? dir.x : dir.y;
                float h = axis == 0 ? half.x : half.y;
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < -h || o > h)
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-h - o) / d;
                float t2 = (h - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                tMin = Mathf.Max(tMin, t1);
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return -1f;
                }
            }
            return tMin;
        }

        // ---- the fixed step ----

        private static void Simulate(float dt)
        {
            _bodies.RemoveAll(b => !b);
            var held = HeldBodies();
            foreach (var body in _bodies.ToArray())
            {
                if (body.gameObject.activeInHierarchy)
                {
                    Integrate(body, held.Contains(body), dt);
                }
            }
            DetectContacts();
        }

        /// <summary>The bodies a live joint holds: the joint's own body and the body it connects to.</summary>
        private static HashSet<Rigidbody2D> HeldBodies()
        {
            var held = new HashSet<Rigidbody2D>();
            foreach (var body in _bodies)
            {
                if (!body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (var joint in body.GetComponents<Joint2D>())
                {
                    if (joint.IsLive)
                    {
                        held.Add(body);
                        if (joint.connectedBody)
                        {
                            held.Add(joint.connectedBody);
                        }
                    }
                }
            }
            return held;
        }

        private static void Integrate(Rigidbody2D body, bool held, float dt)
        {
            Transform t = body.transform;
            if (body._movePosition.HasValue)
            {
                Vector2 p = body._movePosition.Value;
                t.position = new Vector3(p.x, p.y, t.position.z);
                body._movePosition = null;
            }
            if (body._moveRotation.HasValue)
            {
                Vector3 euler = t.eulerAngles;
                t.rotation = Quaternion.Euler(euler.x, euler.y, body._moveRotation.Value);
                body._moveRotation = null;
            }
            Vector2 force = body._force;
            float torque = body._torque;
            body._force = Vector2.zero;
            body._torque = 0f;
            if (body.IsSleeping())
            {
                return;
            }
            if (held && !body.isKinematic)
            {
                body.velocity = Vector2.zero;
                body.angularVelocity = 0f;
                return;
            }
            Vector2 v = body.velocity;
            float w = body.angularVelocity;
            if (!body.isKinematic)
            {
                v += (gravity * body.gravityScale + force / body.mass) * dt;
                v *= 1f / (1f + body.drag * dt);
                // Torque is divided by mass here, whereas Unity divides it by the body's
                // rotational inertia, which depends on the shapes and sizes of its colliders.
                w += torque / body.mass * Mathf.Rad2Deg * dt;
            }
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                v.x = 0f;
            }
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                v.y = 0f;
            }
            if ((body.constraints & RigidbodyConstraints2D.FreezeRotation) != 0)
            {
                w = 0f;
            }
            body.velocity = v;
            body.angularVelocity = w;
            if (v != Vector2.zero)
            {
                t.position += (Vector3)(v * dt);
            }
            if (w != 0f)
            {
                Vector3 euler = t.eulerAngles;
                // The body turns about its transform's origin here, whereas Unity rotates a body
                // about its centre of mass, which an offset collider moves away from that origin.
                t.rotation = Quaternion.Euler(euler.x, euler.y, euler.z + w * dt);
            }
        }

        /// <summary>Finds the overlapping pairs (sweep over x) and sends enter, stay and exit messages for what changed.</summary>
        private static void DetectContacts()
        {
            var colliders = LiveColliders(-1).Select(c => new KeyValuePair<Collider2D, Rect>(c, c.WorldBounds())).OrderBy(p => p.Value.xMin).ToArray();
            var current = new Dictionary<long, bool>();
            var pairs = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
            var noCollision = JointedPairsWithoutCollision();
            for (int i = 0; i < colliders.Length; i++)
            {
                Collider2D a = colliders[i].Key;
                Rect ra = colliders[i].Value;
                for (int j = i + 1; j < colliders.Length && colliders[j].Value.xMin <= ra.xMax; j++)
                {
                    Collider2D b = colliders[j].Key;
                    Rect rb = colliders[j].Value;
                    if (rb.yMin > ra.yMax || rb.yMax < ra.yMin || a.gameObject == b.gameObject)
                    {
                        continue;
                    }
                    Rigidbody2D bodyA = a.attachedRigidbody;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    if (bodyA != null && bodyA == bodyB)
                    {
                        continue;
                    }
                    long key = PairKey(a, b);
                    if (_ignoredPairs.Contains(key) || !Overlap(a, b))
                    {
                        continue;
                    }
                    // Trigger pairs skip the body checks below, so two triggers, or a trigger and
                    // a collider with no Rigidbody2D on either side, still get messages here,
                    // whereas Unity sends trigger messages only when at least one side has a
                    // Rigidbody2D.
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger)
                    {
                        // A solid pair whose dynamic bodies are all asleep drops out of the
                        // contacts, so waking them sends OnCollisionEnter2D again here, whereas in
                        // Unity the contact persists while the bodies sleep.
                        if (!IsAwakeDynamic(bodyA) && !IsAwakeDynamic(bodyB))
                        {
                            continue;
                        }
                        if (bodyA != null && bodyB != null && noCollision.Contains(PairKey(bodyA, bodyB)))
                        {
                            continue;
                        }
                    }
                    current[key] = trigger;
                    pairs[key] = new KeyValuePair<Collider2D, Collider2D>(a, b);
                }
            }
            var previous = _contacts;
            _contacts = current;
            foreach (var entry in current)
            {
                var pair = pairs[entry.Key];
                bool known = previous.TryGetValue(entry.Key, out bool wasTrigger) && wasTrigger == entry.Value;
                if (entry.Value)
                {
                    SendTrigger(pair.Key, pair.Value, known ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                }
                else if (!known)
                {
                    SendCollision(pair.Key, pair.Value);
                    SendCollision(pair.Value, pair.Key);
                }
            }
            foreach (var entry in previous)
            {
                if (entry.Value && !current.ContainsKey(entry.Key))
                {
                    SendTriggerExit(entry.Key);
                }
            }
            _lastPairs = pairs;
        }

        private static Dictionary<long, KeyValuePair<Collider2D, Collider2D>> _lastPairs = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();

        private static void SendTriggerExit(long key)
        {
            if (_lastPairs.TryGetValue(key, out var pair))
            {
                SendTrigger(pair.Key, pair.Value, "OnTriggerExit2D");
            }
        }

        private static bool IsAwakeDynamic(Rigidbody2D body)
        {
            return body != null && !body.isKinematic && !body.IsSleeping();
        }

        private static HashSet<long> JointedPairsWithoutCollision()
        {
            var pairs = new HashSet<long>();
            foreach (var body in _bodies)
            {
                foreach (var joint in body.GetComponents<Joint2D>())
                {
                    if (joint.IsLive && !joint.enableCollision && joint.connectedBody)
                    {
                        pairs.Add(PairKey(body, joint.connectedBody));
                    }
                }
            }
            return pairs;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca)
            {
                return Penetrates(b, ca.WorldCenter, ca.WorldRadius);
            }
            if (b is CircleCollider2D cb)
            {
                return Penetrates(a, cb.WorldCenter, cb.WorldRadius);
            }
            return BoxesOverlap((BoxCollider2D)a, (BoxCollider2D)b);
        }

        /// <summary>Overlap deeper than the contact slop, so neighbours that just touch do not count.</summary>
        private static bool Penetrates(Collider2D collider, Vector2 center, float radius)
        {
            Vector2 p = collider.ClosestPoint(center, out bool inside);
            float reach = radius - ContactSlop;
            return inside || (reach > 0f && (p - center).sqrMagnitude < reach * reach);
        }

        private static bool BoxesOverlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2[] pa = Corners(a);
            Vector2[] pb = Corners(b);
            foreach (var poly in new[] { pa, pb })
            {
                for (int i = 0; i < 2; i++)
                {
                    Vector2 edge = poly[i + 1] - poly[i];
                    var axis = new Vector2(-edge.y, edge.x);
                    Project(pa, axis, out float minA, out float maxA);
                    Project(pb, axis, out float minB, out float maxB);
                    if (maxA <= minB + ContactSlop || maxB <= minA + ContactSlop)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static Vector2[] Corners(BoxCollider2D box)
        {
            Vector3 scale = box.transform.lossyScale;
            Vector2 half = new Vector2(Mathf.Abs(box.size.x * scale.x), Mathf.Abs(box.size.y * scale.y)) * 0.5f;
            Vector2 ax = ((Vector2)box.transform.right).normalized;
            var ay = new Vector2(-ax.y, ax.x);
            Vector2 c = box.WorldCenter;
            return new[] { c - ax * half.x - ay * half.y, c + ax * half.x - ay * half.y, c + ax * half.x + ay * half.y, c - ax * half.x + ay * half.y };
        }

        private static void Project(Vector2[] points, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (var p in points)
            {
                float d = Vector2.Dot(p, axis);
                min = Mathf.Min(min, d);
                max = Mathf.Max(max, d);
            }
        }

        /// <summary>Each side hears of the other: on the collider's object and, if elsewhere, on its body's object.</summary>
        private static void SendTrigger(Collider2D a, Collider2D b, string message)
        {
            Send(a, message, b);
            Send(b, message, a);
        }

        private static void SendCollision(Collider2D self, Collider2D other)
        {
            Rigidbody2D otherBody = other.attachedRigidbody;
            var collision = new Collision2D { collider = other, rigidbody = otherBody };
            Send(self, "OnCollisionEnter2D", collision);
        }

        private static void Send(Collider2D receiver, string message, object argument)
        {
            if (!receiver)
            {
                return;
            }
            GameObject go = receiver.gameObject;
            go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D body = receiver.attachedRigidbody;
            if (body != null && body.gameObject != go && body)
            {
                body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
