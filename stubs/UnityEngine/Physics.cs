// Stand-in for Unity's engine: just-enough physics (collider bounds, triggers, CharacterController.Move, rigidbodies that rest on solid colliders, raycasts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every collider here is treated as a world axis-aligned box (its `bounds`).
    /// `CharacterController.Move` sweeps the controller's box one axis at a time. `Physics.Step`
    /// first moves each rigidbody so it rests against solid boxes that have no body. It then pairs
    /// the intersecting boxes and compares them with the previous frame's pairs to send Enter, Stay
    /// and Exit messages. Raycasts and `OverlapSphere` test the same boxes, filtered by layer mask
    /// and trigger rules.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public bool isTrigger { get; set; }
        internal override bool RunsMessages => on;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;
        /// <summary>
        /// Every shape, spheres and capsules included, becomes its rotated local box enclosed in a
        /// world-aligned box. Unity tests the real sphere, capsule or mesh, so contacts, ray hits
        /// and normals here fall on box faces.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var t = transform; var s = Vector3.Scale(LocalSize, t.lossyScale) * 0.5f; var r = t.rotation;
                Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
                var e = Abs(r * Vector3.right) * Math.Abs(s.x) + Abs(r * Vector3.up) * Math.Abs(s.y) + Abs(r * Vector3.forward) * Math.Abs(s.z);
                return new Bounds(t.TransformPoint(LocalCenter), e * 2f);
            }
        }
        public Vector3 ClosestPoint(Vector3 p) { var b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
        internal bool Usable => !destroyed && on && go.activeInHierarchy;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize { get { var s = transform.lossyScale; float m = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); float d = radius * 2 * m; return new Vector3(d / s.x, d / s.y, d / s.z); } }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize { get { var v = Vector3.one * radius * 2; v[direction] = Math.Max(height, radius * 2); return v; } }
    }
    /// <summary>
    /// No mesh is read: the collider keeps the base unit-cube size, where Unity uses the mesh's
    /// shape.
    /// </summary>
    public class MeshCollider : Collider { public bool convex { get; set; } }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float skinWidth { get; set; } = 0.08f;
        public float stepOffset { get; set; } = 0.3f;
        public float slopeLimit { get; set; } = 45f;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);

        /// <summary>
        /// Unity's `SimpleMove` ignores `speed.y`, applies gravity itself and returns a bool for
        /// grounded. Here `speed.y` is kept, each call adds only one step of gravity (g·dt·dt), and
        /// the flags are returned.
        /// </summary>
        public CollisionFlags SimpleMove(Vector3 speed) => Move((speed + Physics.gravity * Time.deltaTime) * Time.deltaTime);
        /// <summary>
        /// `stepOffset`, `slopeLimit`, `skinWidth` and `detectCollisions` are never read. The box
        /// moves along y, then x, then z, and stops flush at the first solid box. Unlike Unity's
        /// capsule, it neither climbs steps nor slides along slopes.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var flags = CollisionFlags.None;
            var start = transform.position;
            var others = Physics.All().Where(c => !c.isTrigger && !c.transform.IsChildOf(transform) && !transform.IsChildOf(c.transform)).ToList();
            var hits = new List<ControllerColliderHit>();
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float m = motion[axis];
                if (m == 0) continue;
                var b = bounds;
                foreach (var o in others)
                {
                    var ob = o.bounds;
                    // The box swept along the move, so a fast move stops at a thin collider rather than passing it.
                    var swept = b; var c = b.center; c[axis] += m; swept.Encapsulate(new Bounds(c, b.size));
                    if (!Overlap(swept, ob) || Overlap(b, ob)) continue;
                    float allowed = m > 0 ? Math.Max(0, ob.min[axis] - b.max[axis]) : Math.Min(0, ob.max[axis] - b.min[axis]);
                    if (Math.Abs(allowed) > Math.Abs(m)) continue;
                    m = allowed;
                    flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
                    var dir = Vector3.zero; dir[axis] = Math.Sign(motion[axis]);
                    hits.Add(new ControllerColliderHit { controller = this, collider = o, point = ClosestPointOf(ob, b.center), normal = -dir, moveDirection = motion.normalized, moveLength = motion.magnitude });
                }
                var p = transform.position; p[axis] += m; transform.position = p;
            }
            collisionFlags = flags;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            foreach (var h in hits.GroupBy(h => h.collider).Select(g => g.First())) EngineHost.SendToObject(go, "OnControllerColliderHit", h);
            return flags;
        }
        static bool Overlap(Bounds a, Bounds b)
        {
            for (int i = 0; i < 3; i++) if (a.min[i] >= b.max[i] - 1e-4f || a.max[i] <= b.min[i] + 1e-4f) return false;
            return true;
        }
        static Vector3 ClosestPointOf(Bounds b, Vector3 p) => Vector3.Max(b.min, Vector3.Min(b.max, p));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        /// <summary>
        /// Unlike Unity, drag is never applied and `angularVelocity` never turns the body.
        /// </summary>
        public float drag { get; set; }
        public bool detectCollisions { get; set; } = true;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void Sleep() => velocity = Vector3.zero;
        public void WakeUp() { }
        /// <summary>
        /// Unlike Unity, a body is stopped only by solid colliders without a rigidbody, never by
        /// other bodies or character controllers, and it never bounces or rotates.
        /// </summary>
        internal void Integrate(List<Collider> cols, List<Rigidbody> bodies)
        {
            if (isKinematic || destroyed || !go.activeInHierarchy) return;
            if (useGravity) velocity += Physics.gravity * Time.fixedDeltaTime;
            // A static solid collider stops the body's own solid colliders that move into it: the body rests on it, a hair inside
            // (so the contact is reported), and loses its velocity along that axis.
            var own = cols.Where((c, i) => !c.isTrigger && ReferenceEquals(bodies[i], this)).ToList();
            var solid = own.Count == 0 ? own : cols.Where((c, i) => !c.isTrigger && bodies[i] is null && !(c is CharacterController)).ToList();
            Vector3 move = velocity * Time.fixedDeltaTime, v = velocity;
            const float eps = 1e-3f;
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float m = move[axis];
                if (m == 0) continue;
                foreach (var b in own.Select(c => c.bounds))
                    foreach (var o in solid.Select(c => c.bounds))
                    {
                        bool across = Enumerable.Range(0, 3).All(i => i == axis || Math.Min(b.max[i], o.max[i]) - Math.Max(b.min[i], o.min[i]) > 2 * eps);
                        if (!across) continue;
                        if (m < 0 && b.min[axis] >= o.max[axis] - 2 * eps) m = Math.Max(m, Math.Min(0, o.max[axis] - eps - b.min[axis]));
                        if (m > 0 && b.max[axis] <= o.min[axis] + 2 * eps) m = Math.Min(m, Math.Max(0, o.min[axis] + eps - b.max[axis]));
                    }
                if (m != move[axis]) v[axis] = 0;
                var p = transform.position; p[axis] += m; transform.position = p;
            }
            velocity = v;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }
    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
        public float moveLength { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }
    public class Collision
    {
        public Collider collider { get; internal set; }
        /// <summary>
        /// Never set here, so it reads zero, where Unity gives the colliders' relative velocity.
        /// </summary>
        public Vector3 relativeVelocity { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 4;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool queriesHitTriggers { get; set; } = true;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> All() => EngineHost.LiveComponents().OfType<Collider>().Where(c => c.Usable);

        internal static void Step(IEnumerable<Component> live)
        {
            // The colliders and their bodies are looked up once a frame: moving the bodies changes neither.
            var cols = All().ToList();
            var bodies = cols.Select(c => c.attachedRigidbody).ToList();
            foreach (var rb in live.OfType<Rigidbody>().ToList()) rb.Integrate(cols, bodies);
            var bounds = cols.Select(c => c.bounds).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject) continue;
                    var ra = bodies[i]; var rb = bodies[j];
                    if (!(a is CharacterController) && !(b is CharacterController) && ra is null && rb is null) continue;
                    if (!(ra is null) && ReferenceEquals(ra, rb)) continue;
                    if (!a.isTrigger && !b.isTrigger && (a is CharacterController || b is CharacterController)) continue;
                    if (bounds[i].Intersects(bounds[j])) now.Add((a, b));
                }
            foreach (var p in now) Report(p, touching.Contains(p) ? "Stay" : "Enter");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) if (Object.Alive(p.Item1) && Object.Alive(p.Item2)) Report(p, "Exit");
            touching = now;
        }
        static void Report((Collider a, Collider b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            Send(p.a, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)p.b : new Collision { collider = p.b });
            if (Object.Alive(p.b) && Object.Alive(p.a)) Send(p.b, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)p.a : new Collision { collider = p.a });
        }
        static void Send(Collider c, string message, object other)
        {
            if (!Object.Alive(c)) return;
            EngineHost.SendToObject(c.gameObject, message, other);
            var rb = c.attachedRigidbody;
            if (!(rb is null) && rb.gameObject != c.gameObject && Object.Alive(rb)) EngineHost.SendToObject(rb.gameObject, message, other);
        }

        static bool Eligible(Collider c, int mask, QueryTriggerInteraction q) =>
            ((1 << c.gameObject.layer) & mask) != 0 && (!c.isTrigger || (q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers));
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in All().Where(c => Eligible(c, layerMask, q)).ToList())
            {
                var b = c.bounds;
                if (b.Contains(ray.origin) || !b.IntersectRay(ray, out float d) || d > maxDistance) continue;
                var pt = ray.GetPoint(d);
                hits.Add(new RaycastHit { collider = c, distance = d, point = pt, normal = FaceNormal(b, pt) });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => RaycastAll(new Ray(origin, direction), maxDistance, layerMask, q);
        static Vector3 FaceNormal(Bounds b, Vector3 p)
        {
            var d = p - b.center; var e = b.extents; int axis = 0; float best = -1;
            for (int i = 0; i < 3; i++) { float r = e[i] > 0 ? Math.Abs(d[i]) / e[i] : 0; if (r > best) { best = r; axis = i; } }
            var n = Vector3.zero; n[axis] = Math.Sign(d[axis]); return n;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var all = RaycastAll(ray, maxDistance, layerMask, q);
            hitInfo = all.FirstOrDefault();
            return all.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray, out _, maxDistance, layerMask, q);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, q);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask, q);
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => All().Where(c => Eligible(c, layerMask, q) && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
    }
}
