// Stand-in for the Unity engine's 2D physics (UnityEngine): plain axis-aligned boxes around
// transform.position + offset, gravity, bodies that stand on solid colliders, overlap and ray queries,
// and the trigger and collision enter messages.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        /// <summary>
        /// Sizes are used as given, without the transform's localScale or rotation that Unity
        /// applies to a collider.
        /// </summary>
        internal abstract Vector2 box { get; }
        internal Vector2 center => (Vector2) transform.position + offset;

        /// <summary>Overlap depth on each axis; 0 on an axis means the boxes touch there.</summary>
        internal Vector2 Overlap(Collider2D o) => new Vector2(
            (box.x + o.box.x) / 2 - MathF.Abs(center.x - o.center.x),
            (box.y + o.box.y) / 2 - MathF.Abs(center.y - o.center.y));

        internal float Distance(Vector2 p)
        {
            float dx = MathF.Max(MathF.Abs(p.x - center.x) - box.x / 2, 0), dy = MathF.Max(MathF.Abs(p.y - center.y) - box.y / 2, 0);
            return MathF.Sqrt(dx * dx + dy * dy);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 box => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1);
        /// <summary>
        /// The capsule is handled as a plain box of its size, so its rounded ends collide and are
        /// hit as square corners.
        /// </summary>
        internal override Vector2 box => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The circle is taken as its bounding square, so its corners collide with, and are hit by,
        /// rays that Unity's circle would miss.
        /// </summary>
        internal override Vector2 box => new Vector2(radius * 2, radius * 2);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        /// <summary>As ForceMode2D.Force: velocity += force / mass * fixedDeltaTime.</summary>
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct Ray2D
    {
        public Vector2 origin, direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static List<Collider2D> All() => Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            All().FirstOrDefault(c => InMask(c, layerMask) && c.Distance(point) <= radius);

        /// <summary>The nearest collider along the ray; one that holds the origin is hit at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D { distance = float.MaxValue };
            var d = direction.normalized;
            foreach (var c in All().Where(c => InMask(c, layerMask)))
            {
                float near = 0, far = distance;
                foreach (var (o, dir, lo, hi) in new[]
                         {
                             (origin.x, d.x, c.center.x - c.box.x / 2, c.center.x + c.box.x / 2),
                             (origin.y, d.y, c.center.y - c.box.y / 2, c.center.y + c.box.y / 2)
                         })
                {
                    if (MathF.Abs(dir) < 1e-6f)
                    {
                        if (o < lo || o > hi) far = -1;
                        continue;
                    }

                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }

                if (near <= far && near < hit.distance)
                    hit = new RaycastHit2D { collider = c, distance = near, point = origin + d * near };
            }

            return hit.collider is null ? new RaycastHit2D() : hit;
        }

        /// <summary>One fixed step: gravity, move, push out of solid colliders (no Rigidbody2D), then the enter messages.</summary>
        internal static void Step()
        {
            var all = All();
            // Only colliders without a Rigidbody2D push bodies out, so two bodies pass through
            // each other here, while Unity makes them collide.
            var solids = all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (var body in Engine.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToArray())
            {
                float dt = Time.fixedDeltaTime;
                var v = body.velocity + gravity * (body.gravityScale * dt);
                body.transform.position += (Vector3) (v * dt);
                foreach (var me in all.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                foreach (var solid in solids)
                {
                    var depth = me.Overlap(solid);
                    if (depth.x <= 0 || depth.y <= 0) continue;
                    if (depth.x < depth.y)
                    {
                        float side = me.center.x < solid.center.x ? -1 : 1;
                        body.transform.position += new Vector3(side * depth.x, 0, 0);
                        if (v.x * side < 0) v.x = 0;
                    }
                    else
                    {
                        float side = me.center.y < solid.center.y ? -1 : 1;
                        body.transform.position += new Vector3(0, side * depth.y, 0);
                        if (v.y * side < 0) v.y = 0;
                        // Standing on it: friction slows the sliding.
                        if (side > 0) v.x -= Math.Sign(v.x) * MathF.Min(MathF.Abs(v.x), 0.4f * -gravity.y * body.gravityScale * dt);
                    }
                }

                body.velocity = v;
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < all.Count; i++)
            for (var j = i + 1; j < all.Count; j++)
            {
                Collider2D a = all[i], b = all[j];
                var depth = a.Overlap(b);
                if (a.gameObject == b.gameObject || depth.x < -1e-3f || depth.y < -1e-3f ||
                    a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                // Touching only keeps a pair from getting the enter message again, and no Stay or
                // Exit messages are ever sent, unlike in Unity.
                now.Add((a, b));
                if (!a || !b || touching.Contains((a, b))) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Message(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Message(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Engine.Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }

            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
