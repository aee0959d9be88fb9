// Stand-in for Unity's 2D physics, plain: bodies move by their velocity each frame (no gravity), colliders are
// boxes that scale with their transform, trigger messages go to both objects, non-trigger colliders stop a body
// from moving into them, and the queries the scripts use (Raycast, OverlapBoxAll) honour
// layer masks. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;

        /// <summary>Unity's default force mode: the force acts over one physics step of fixedDeltaTime.</summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        static int next;
        internal readonly int id = ++next;
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                Vector2 h = size / 2, min = new Vector2(float.MaxValue, float.MaxValue), max = -min;
                foreach (var (sx, sy) in new[] { (-1, -1), (-1, 1), (1, -1), (1, 1) })
                {
                    Vector2 p = transform.TransformPoint(offset + new Vector2(h.x * sx, h.y * sy));
                    min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                    max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>Layer names the project uses get the next free index on first use.</summary>
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }
        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider2D a, Collider2D b)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        static List<Collider2D> Colliders(int layerMask = -1) => Engine.objects
            .Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Overlap(Collider2D a, Collider2D b) => a.bounds.Intersects(b.bounds);

        /// <summary>A zero direction hits a collider that holds the origin; otherwise the nearest box along the ray.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var best = new RaycastHit2D { distance = float.MaxValue };
            foreach (var c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                float enter = 0, exit = distance;
                if (direction == Vector2.zero)
                {
                    if (!b.Contains(origin)) continue;
                }
                else
                {
                    Vector2 d = direction.normalized;
                    bool miss = false;
                    foreach (var (o, v, lo, hi) in new[] { (origin.x, d.x, b.min.x, b.max.x), (origin.y, d.y, b.min.y, b.max.y) })
                    {
                        if (Mathf.Abs(v) < 1e-7f) { miss |= o < lo || o > hi; continue; }
                        float t1 = (lo - o) / v, t2 = (hi - o) / v;
                        enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                        exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                    }
                    if (miss || enter > exit) continue;
                }
                if (enter < best.distance) best = new RaycastHit2D { collider = c, distance = enter };
            }
            return best.collider == null ? default : best;
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            var box = new Bounds(point, size);
            return Colliders(layerMask).Where(c => c.bounds.Intersects(box)).ToArray();
        }

        /// <summary>One physics step of Time.deltaTime: moves bodies, then sends trigger Enter/Stay/Exit.</summary>
        internal static void Simulate()
        {
            float dt = Time.deltaTime;
            var all = Colliders();
            foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                Vector2 step = body.velocity * dt;
                if (step == Vector2.zero) continue;
                var solid = all.Where(c => c.gameObject == body.gameObject && !c.isTrigger).ToList();
                var walls = all.Where(c => c.gameObject != body.gameObject && !c.isTrigger).ToList();
                var already = walls.Where(w => solid.Any(s => Overlap(s, w))).ToList();
                Vector3 start = body.transform.position;
                body.transform.position = start + new Vector3(step.x, 0, 0);
                if (walls.Any(w => !already.Contains(w) && solid.Any(s => Overlap(s, w))))
                {
                    body.transform.position = start;
                    body.velocity = new Vector2(0, body.velocity.y);
                }
                Vector3 mid = body.transform.position;
                body.transform.position = mid + new Vector3(0, step.y, 0);
                if (walls.Any(w => !already.Contains(w) && solid.Any(s => Overlap(s, w))))
                {
                    body.transform.position = mid;
                    body.velocity = new Vector2(body.velocity.x, 0);
                }
            }

            var now = new HashSet<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            var before = touching;
            touching = now;
            foreach (var pair in now) Message(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in before.Where(p => !now.Contains(p))) Message(pair, "OnTriggerExit2D");
        }

        static void Message((Collider2D a, Collider2D b) pair, string message)
        {
            if (pair.a.gameObject.activeInHierarchy) Engine.Send(pair.a.gameObject, message, pair.b);
            if (pair.b.gameObject.activeInHierarchy) Engine.Send(pair.b.gameObject, message, pair.a);
        }
    }
}
