// Stand-in for the Unity engine: no rendering; it runs the game's scripts as Unity would.
// Camera (orthographic only), Rigidbody, colliders and the physics step: moves, triggers, raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera: orthographicSize is half the view height in world units.</summary>
    public sealed class Camera : Behaviour
    {
        static readonly Vector3 Right = new Vector3(1, 0, 0), Up = new Vector3(0, 1, 0), Forward = new Vector3(0, 0, 1);
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first active, enabled camera on an active scene object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in Host.all)
                    if (g.tag == "MainCamera" && g.Live && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        float HalfW => orthographicSize * Host.ScreenWidth / Host.ScreenHeight;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Quaternion r = transform.rotation;
            Vector3 d = p - transform.position;
            return new Vector3(Vector3.Dot(d, r * Right) / (2 * HalfW) + 0.5f,
                Vector3.Dot(d, r * Up) / (2 * orthographicSize) + 0.5f, Vector3.Dot(d, r * Forward));
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Quaternion r = transform.rotation;
            return transform.position + r * Right * ((v.x - 0.5f) * 2 * HalfW)
                + r * Up * ((v.y - 0.5f) * 2 * orthographicSize) + r * Forward * v.z;
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
            => ViewportToWorldPoint(new Vector3(p.x / Host.ScreenWidth, p.y / Host.ScreenHeight, p.z));

        /// <summary>Starts on the camera's plane and runs along its view direction.</summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Forward);
    }

    /// <summary>
    /// Only velocity: the body moves at it unchanged, with no gravity, mass or drag, while a
    /// default Unity Rigidbody falls under gravity.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
        static long ids;
        [NonSerialized] internal long id = ++ids;
        [NonSerialized] internal int gen;   // changes whenever the collider stops taking part
        bool isEnabled = true;
        public bool enabled { get => isEnabled; set { if (isEnabled != value) { isEnabled = value; gen++; } } }
        public bool isTrigger { get; set; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// The world box ignores the transform's rotation and scale, unlike Unity, where a box
        /// collider turns and scales with its object.
        /// </summary>
        internal Vector3 Min => transform.position + center - Half;
        internal Vector3 Max => transform.position + center + Half;
        Vector3 Half => new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        static Dictionary<(long, long), (BoxCollider a, BoxCollider b, int ga, int gb)> touching = new();

        internal static void Reset() => touching.Clear();

        /// <summary>The enabled box colliders of live objects, with their world boxes.</summary>
        static List<(BoxCollider c, Vector3 min, Vector3 max)> LiveColliders()
        {
            var list = new List<(BoxCollider, Vector3, Vector3)>();
            foreach (var g in Host.all)
                if (g.Live)
                    foreach (var c in g.components) if (c is BoxCollider b && b.enabled && !b.destroyed) list.Add((b, b.Min, b.Max));
            return list;
        }

        static bool HasBody(GameObject g)
        {
            for (var t = g.transform; t != null; t = t.parentT) if (t.go.GetComponent<Rigidbody>() != null) return true;
            return false;
        }

        static void Notify(GameObject g, string message, Collider other)
        {
            if (!g.Live) return;
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour m && !m.destroyed) Host.Call(m, message, other);
        }

        /// <summary>One fixed step: move the rigidbodies, then report trigger overlaps that began or ended.</summary>
        internal static void Step(float dt)
        {
            foreach (var g in Host.all)
                if (g.Live && g.GetComponent<Rigidbody>() is Rigidbody rb) g.transform.position += rb.velocity * dt;
            // Solid colliders never block each other or send collision messages here, and trigger
            // pairs get no OnTriggerStay; Unity does both.
            var cols = LiveColliders();
            var body = cols.ConvertAll(x => HasBody(x.c.go));
            var now = new HashSet<(long, long)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, amin, amax) = cols[i];
                    var (b, bmin, bmax) = cols[j];
                    if (!(a.isTrigger || b.isTrigger) || !(body[i] || body[j]) || a.go == b.go) continue;
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    var key = (a.id, b.id);
                    now.Add(key);
                    if (touching.TryGetValue(key, out var p) && p.ga == a.gen && p.gb == b.gen) continue;
                    touching[key] = (a, b, a.gen, b.gen);
                    Notify(a.go, "OnTriggerEnter", b);
                    Notify(b.go, "OnTriggerEnter", a);
                }
            var live = new HashSet<BoxCollider>(cols.ConvertAll(x => x.c));
            foreach (var kv in new List<KeyValuePair<(long, long), (BoxCollider a, BoxCollider b, int ga, int gb)>>(touching))
            {
                if (now.Contains(kv.Key)) continue;
                touching.Remove(kv.Key);
                var (a, b, ga, gb) = kv.Value;
                // A collider that was disabled, deactivated or destroyed leaves silently, as in Unity.
                if (a.gen != ga || b.gen != gb || !live.Contains(a) || !live.Contains(b)) continue;
                Notify(a.go, "OnTriggerExit", b);
                Notify(b.go, "OnTriggerExit", a);
            }
        }

        /// <summary>The nearest collider box the ray enters (triggers included), skipping layer 2.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (var (c, min, max) in LiveColliders())
            {
                if (c.go.layer == 2) continue;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (Math.Abs(d) < 1e-9f) { miss = o < min[i] || o > max[i]; continue; }
                    float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || near < 0 || near >= best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * near, distance = near };
            }
            return hitInfo.collider != null;
        }
    }
}
