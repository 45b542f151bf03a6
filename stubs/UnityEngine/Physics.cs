// Stands in for the Unity engine: its physics, as a plain stand-in (not a physics engine).
//
// Every collider is a world-space axis-aligned box: its center and size (a sphere: 2*radius; a
// character controller: 2*radius wide, height tall) go through the transform's position, lossy
// scale and rotation; a rotated box takes the box that encloses it, which is exact for 90-degree
// steps. What it does:
//  - after each fixed step (and after CharacterController.Move, for that controller), every pair of
//    enabled colliders on active objects that overlaps, at least one being a trigger, sends
//    OnTriggerEnter(other) to both objects' behaviours when the overlap begins and
//    OnTriggerExit(other) when it ends. As in Unity, one of the two must move as a body: be a
//    CharacterController or have a Rigidbody on its object or a parent (kinematic is fine); two
//    plain colliders never trigger each other. A pair whose collider is disabled, deactivated or
//    destroyed is dropped without an exit, as in Unity 4;
//  - Rigidbody.velocity moves its object each fixed step unless isKinematic (no gravity, no
//    collision response; useGravity is state only);
//  - CharacterController.Move slides the box axis by axis (y, then x, then z), stops at solid
//    (non-trigger) boxes, steps up ledges up to stepOffset while grounded, sets isGrounded when
//    stopped moving down onto a box top, and sends OnControllerColliderHit for each box it stops at;
//  - Raycast/RaycastAll/OverlapSphere test the boxes (triggers included, as Unity 4 does) against
//    the layer mask; a ray starting inside a box does not hit it; RaycastAll is nearest first.
// Not done: collisions between rigidbodies (no OnCollision*), OnTriggerStay, forces, joints.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_Origin, m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// This is always the collider's transform here; Unity gives the attached Rigidbody's
        /// transform when there is one, which may be a parent's.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public struct LayerMask
    {
        static readonly string[] s_Names = {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "ground", "actor", "baconyGround", "actorGround", "flyGround", "zombies", "coin" };
        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask m) { return m.m_Mask; }
        public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.m_Mask = i; return m; }
        /// <summary>Fixed table: Unity's built-in layers, then 8 ground, 9 actor, 10 baconyGround, 11 actorGround, 12 flyGround, 13 zombies, 14 coin.</summary>
        public static int NameToLayer(string name)
        {
            if (string.IsNullOrEmpty(name)) return -1;
            return Array.IndexOf(s_Names, name);
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : ""; }
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        /// <summary>The world-space box (see the file's header).</summary>
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 c = t.TransformPoint(LocalCenter);
                Vector3 s = t.lossyScale, sz = LocalSize;
                Vector3 h = new Vector3(Math.Abs(sz.x * s.x), Math.Abs(sz.y * s.y), Math.Abs(sz.z * s.z)) * 0.5f;
                Quaternion q = t.rotation;
                Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
                Vector3 e = new Vector3(
                    Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y + Math.Abs(az.x) * h.z,
                    Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y + Math.Abs(az.y) * h.z,
                    Math.Abs(ax.z) * h.x + Math.Abs(ay.z) * h.y + Math.Abs(az.z) * h.z);
                Bounds b = new Bounds();
                b.center = c;
                b.extents = e;
                return b;
            }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Usable { get { return enabled && !m_Destroyed && m_GameObject != null && m_GameObject.IsLive; } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
        public float moveLength { get; internal set; }
    }

    public sealed class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public float stepOffset = 0.3f;
        /// <summary>
        /// slopeLimit and skinWidth are never read here, so slopes and contact offset have no
        /// effect; Unity uses both when moving the controller.
        /// </summary>
        public float slopeLimit = 45f;
        public float skinWidth = 0.08f;
        [NonSerialized] bool m_Grounded;
        [NonSerialized] Vector3 m_Velocity;
        [NonSerialized] CollisionFlags m_Flags;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }

        public bool isGrounded { get { return m_Grounded; } }
        public Vector3 velocity { get { return m_Velocity; } }
        public CollisionFlags collisionFlags { get { return m_Flags; } }

        /// <summary>
        /// Unity's SimpleMove ignores speed.y, applies gravity and returns whether the controller
        /// is grounded. This one moves by speed times deltaTime on all three axes and returns the
        /// collision flags.
        /// </summary>
        public CollisionFlags SimpleMove(Vector3 speed) { return Move(speed * Time.deltaTime); }

        public CollisionFlags Move(Vector3 motion)
        {
            m_Flags = CollisionFlags.None;
            if (!enabled || !gameObject.activeInHierarchy) return m_Flags;
            Transform t = transform;
            Vector3 start = t.position;
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            bool wasGrounded = m_Grounded;
            bool grounded = false;
            List<KeyValuePair<Collider, Bounds>> solids = Physics.Solids(this);
            foreach (int axis in new int[] { 1, 0, 2 })
            {
                float d = motion[axis];
                if (d == 0f && axis != 1) continue;
                Collider hitCol;
                float moved = Physics.SweepAxis(this, solids, axis, d, wasGrounded || grounded, out hitCol);
                Vector3 p = t.position;
                p[axis] += moved;
                t.position = p;
                if (hitCol != null)
                {
                    Vector3 n = Vector3.zero;
                    n[axis] = d > 0 ? -1f : 1f;
                    if (axis == 1 && d <= 0) { grounded = true; m_Flags |= CollisionFlags.Below; }
                    else if (axis == 1) m_Flags |= CollisionFlags.Above;
                    else m_Flags |= CollisionFlags.Sides;
                    Bounds me = bounds, other = hitCol.bounds;
                    Vector3 pt = me.center;
                    for (int i = 0; i < 3; i++) pt[i] = Mathf.Clamp(pt[i], other.min[i], other.max[i]);
                    pt[axis] = d > 0 ? other.min[axis] : other.max[axis];
                    hits.Add(new ControllerColliderHit { controller = this, collider = hitCol, point = pt, normal = n, moveDirection = motion.normalized, moveLength = motion.magnitude });
                }
            }
            m_Grounded = grounded;
            float dt = Time.deltaTime;
            m_Velocity = dt > 0 ? (t.position - start) / dt : Vector3.zero;
            foreach (ControllerColliderHit h in hits)
                foreach (Component c in gameObject.m_Components.ToArray())
                    if (c is MonoBehaviour && !c.m_Destroyed) Messages.Call((MonoBehaviour)c, "OnControllerColliderHit", h, true);
            Physics.UpdateContacts(this);
            return m_Flags;
        }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public static class Physics
    {
        internal static List<Collider> s_Colliders = new List<Collider>();
        internal static List<Rigidbody> s_Bodies = new List<Rigidbody>();
        static Dictionary<long, KeyValuePair<Collider, Collider>> s_Contacts = new Dictionary<long, KeyValuePair<Collider, Collider>>();
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;

        internal static void Reset()
        {
            s_Colliders.Clear();
            s_Bodies.Clear();
            s_Contacts.Clear();
        }

        internal static void Compact()
        {
            s_Colliders.RemoveAll(c => c.m_Destroyed);
            s_Bodies.RemoveAll(b => b.m_Destroyed);
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in s_Bodies.ToArray())
                if (!rb.m_Destroyed && !rb.isKinematic && rb.m_GameObject.IsLive && rb.velocity != Vector3.zero)
                    rb.transform.position += rb.velocity * dt;
            UpdateContacts(null);
        }

        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        static bool Overlap(Bounds a, Bounds b, float eps)
        {
            Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
            return a0.x < b1.x - eps && a1.x > b0.x + eps && a0.y < b1.y - eps && a1.y > b0.y + eps && a0.z < b1.z - eps && a1.z > b0.z + eps;
        }

        /// <summary>Trigger enter/exit for every pair, or only the pairs of one collider.</summary>
        internal static void UpdateContacts(Collider only)
        {
            List<Collider> live = new List<Collider>();
            foreach (Collider c in s_Colliders) if (c.Usable) live.Add(c);
            int n = live.Count;
            Bounds[] b = new Bounds[n];
            bool[] body = new bool[n];
            for (int i = 0; i < n; i++) { b[i] = live[i].bounds; body[i] = live[i] is CharacterController || live[i].attachedRigidbody != null; }
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            if (only != null)
            {
                int k = live.IndexOf(only);
                if (k >= 0)
                    for (int j = 0; j < n; j++)
                        if (j != k && (live[j].isTrigger || only.isTrigger) && (body[j] || body[k]) && Overlap(b[k], b[j], 0f)) Note(only, live[j], now, entered);
            }
            else
            {
                int[] order = new int[n];
                for (int i = 0; i < n; i++) order[i] = i;
                Array.Sort(order, (x, y) => { int c = b[x].min.x.CompareTo(b[y].min.x); return c != 0 ? c : x.CompareTo(y); });
                for (int oi = 0; oi < n; oi++)
                {
                    int i = order[oi];
                    float maxX = b[i].max.x;
                    for (int oj = oi + 1; oj < n; oj++)
                    {
                        int j = order[oj];
                        if (b[j].min.x >= maxX) break;
                        if ((live[i].isTrigger || live[j].isTrigger) && (body[i] || body[j]) && Overlap(b[i], b[j], 0f)) Note(live[i], live[j], now, entered);
                    }
                }
            }
            List<KeyValuePair<Collider, Collider>> exited = new List<KeyValuePair<Collider, Collider>>();
            foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> kv in new List<KeyValuePair<long, KeyValuePair<Collider, Collider>>>(s_Contacts))
            {
                Collider a = kv.Value.Key, c2 = kv.Value.Value;
                if (now.Contains(kv.Key)) continue;
                if (only != null && a != only && c2 != only) continue;
                s_Contacts.Remove(kv.Key);
                if (a.Usable && c2.Usable) exited.Add(kv.Value);
            }
            foreach (KeyValuePair<Collider, Collider> p in entered) Send(p.Key, p.Value, "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> p in exited) Send(p.Key, p.Value, "OnTriggerExit");
        }

        static void Note(Collider a, Collider c, HashSet<long> now, List<KeyValuePair<Collider, Collider>> entered)
        {
            long key = Key(a, c);
            now.Add(key);
            if (s_Contacts.ContainsKey(key)) return;
            KeyValuePair<Collider, Collider> p = new KeyValuePair<Collider, Collider>(a, c);
            s_Contacts[key] = p;
            entered.Add(p);
        }

        static void Send(Collider a, Collider b, string message)
        {
            if (!a.Usable || !b.Usable) return;
            foreach (Component c in a.m_GameObject.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) Messages.Call((MonoBehaviour)c, message, b, true);
            if (!a.Usable || !b.Usable) return;
            foreach (Component c in b.m_GameObject.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) Messages.Call((MonoBehaviour)c, message, a, true);
        }

        /// <summary>How far the controller can move along one axis before a solid box; the box stopped at, if any.</summary>
        /// <summary>The solid boxes a controller can stop at (not its own hierarchy's), with their bounds.</summary>
        internal static List<KeyValuePair<Collider, Bounds>> Solids(CharacterController cc)
        {
            List<KeyValuePair<Collider, Bounds>> r = new List<KeyValuePair<Collider, Bounds>>();
            Transform root = cc.transform;
            foreach (Collider c in s_Colliders)
                if (c != cc && !c.isTrigger && c.Usable && !c.transform.IsChildOf(root)) r.Add(new KeyValuePair<Collider, Bounds>(c, c.bounds));
            return r;
        }

        internal static float SweepAxis(CharacterController cc, List<KeyValuePair<Collider, Bounds>> solids, int axis, float d, bool grounded, out Collider hit)
        {
            hit = null;
            Bounds me = cc.bounds;
            Vector3 mn = me.min, mx = me.max;
            const float eps = 1e-4f;
            float allowed = d;
            float climb = 0f;
            foreach (KeyValuePair<Collider, Bounds> kv in solids)
            {
                Collider c = kv.Key;
                Bounds ob = kv.Value;
                Vector3 on = ob.min, ox = ob.max;
                bool other = true;
                for (int i = 0; i < 3 && other; i++)
                    if (i != axis) other = mn[i] < ox[i] - eps && mx[i] > on[i] + eps;
                if (!other) continue;
                float limit;
                if (d > 0)
                {
                    if (on[axis] < mx[axis] - eps) continue;
                    limit = on[axis] - mx[axis];
                    if (limit >= allowed) continue;
                }
                else
                {
                    if (ox[axis] > mn[axis] + eps)
                    {
                        // already inside: moving down onto a box whose top is below our middle lands on it
                        if (axis != 1 || ox.y > me.center.y || on[axis] >= mx[axis]) continue;
                        limit = ox.y - mn.y;
                        if (hit == null || limit > allowed) { allowed = limit; hit = c; }
                        continue;
                    }
                    limit = ox[axis] - mn[axis];
                    if (limit <= allowed) continue;
                }
                if (axis != 1 && grounded && ox.y - mn.y <= cc.stepOffset) { climb = Math.Max(climb, ox.y - mn.y); continue; }
                allowed = limit;
                hit = c;
            }
            if (climb > 0)
            {
                Vector3 p = cc.transform.position;
                p.y += climb + eps;
                cc.transform.position = p;
            }
            return allowed;
        }

        internal static bool RayBox(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Bounds b = c.bounds;
            Vector3 o = ray.origin, d = ray.direction, mn = b.min, mx = b.max;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axisIn = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < mn[i] || o[i] > mx[i]) return false;
                    continue;
                }
                float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axisIn = i; }
                if (t2 < tmax) tmax = t2;
            }
            if (tmin > tmax || tmin < 0 || tmin > maxDistance || axisIn < 0) return false;
            hit.distance = tmin;
            hit.point = ray.GetPoint(tmin);
            Vector3 n = Vector3.zero;
            n[axisIn] = d[axisIn] > 0 ? -1f : 1f;
            hit.normal = n;
            hit.collider = c;
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> r = new List<RaycastHit>();
            foreach (Collider c in s_Colliders)
            {
                RaycastHit h;
                if (c.Usable && ((1 << c.m_GameObject.layer) & layerMask) != 0 && RayBox(c, ray, maxDistance, out h)) r.Add(h);
            }
            r.Sort((x, y) => x.distance.CompareTo(y.distance));
            return r.ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { RaycastHit h; return Raycast(ray, out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit h;
            return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> r = new List<Collider>();
            foreach (Collider c in s_Colliders)
            {
                if (!c.Usable || ((1 << c.m_GameObject.layer) & layerMask) == 0) continue;
                Bounds b = c.bounds;
                Vector3 mn = b.min, mx = b.max, q = position;
                for (int i = 0; i < 3; i++) q[i] = Mathf.Clamp(q[i], mn[i], mx[i]);
                if ((q - position).sqrMagnitude <= radius * radius) r.Add(c);
            }
            return r.ToArray();
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
    }
}
