// Plain stand-in for the game engine's 2D physics: boxes only, gravity, push-out from solid colliders,
// contact messages and rays. No friction, no bounce, no rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;

        /// <summary>Acts for one fixed step of 0.02 s on a mass of 1, and only on a Dynamic body.</summary>
        public void AddForce(Vector2 force)
        {
            if (bodyType == RigidbodyType2D.Dynamic) velocity = velocity + force * 0.02f;
        }

        /// <summary>Turns the force by the body's own 2D rotation, the angle about z.</summary>
        public void AddRelativeForce(Vector2 force)
        {
            double a = transform.eulerAngles.z * Math.PI / 180;
            AddForce(new Vector2((float)(force.x * Math.Cos(a) - force.y * Math.Sin(a)), (float)(force.x * Math.Sin(a) + force.y * Math.Cos(a))));
        }
    }

    /// <summary>Every collider stands as a box centred at position + offset, of size times |localScale|.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 p = transform.position, s = transform.localScale;
            var half = new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) * 0.5f;
            min = new Vector2(p.x + offset.x, p.y + offset.y) - half;
            max = new Vector2(p.x + offset.x, p.y + offset.y) + half;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        const float Gravity = 9.81f, Touch = 1e-4f;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The nearest solid collider the segment meets, leaving out triggers and any collider that holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var d = direction * (1 / Vector2.Distance(direction, default));
            Collider2D best = null;
            float bestT = float.MaxValue;
            // Unity by default hits triggers and also the collider that contains the origin; this
            // stub skips both, so results can differ from Unity.
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                c.Bounds(out var min, out var max);
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y) continue;
                float t0 = 0, t1 = distance;
                if (Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) && Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1) && t0 < bestT)
                {
                    bestT = t0;
                    best = c;
                }
            }
            return new RaycastHit2D { collider = best };
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (d == 0) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        static List<Collider2D> Colliders() => Engine.objects.SelectMany(o => o.components.OfType<Collider2D>()).ToList();

        static bool Dynamic(GameObject o) => o.GetComponent<Rigidbody2D>()?.bodyType == RigidbodyType2D.Dynamic;

        /// <summary>The unit axis of least overlap, pointing from b towards a, with the overlaps along x and y.</summary>
        static Vector2 Normal(Collider2D a, Collider2D b, out float ox, out float oy)
        {
            a.Bounds(out var amin, out var amax);
            b.Bounds(out var bmin, out var bmax);
            ox = Math.Min(amax.x, bmax.x) - Math.Max(amin.x, bmin.x);
            oy = Math.Min(amax.y, bmax.y) - Math.Max(amin.y, bmin.y);
            return ox < oy
                ? new Vector2(amin.x + amax.x < bmin.x + bmax.x ? -1 : 1, 0)
                : new Vector2(0, amin.y + amax.y < bmin.y + bmax.y ? -1 : 1);
        }

        /// <summary>Moves Dynamic bodies, pushes them out of solid colliders, then sends the contacts that are new.</summary>
        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var solids = colliders.Where(c => !c.isTrigger && !Dynamic(c.gameObject)).ToList();
            foreach (var body in Engine.objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.bodyType == RigidbodyType2D.Dynamic).ToList())
            {
                body.velocity.y -= Gravity * dt;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                foreach (var mine in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (var solid in solids)
                    {
                        var n = Normal(mine, solid, out float ox, out float oy);
                        if (ox <= 0 || oy <= 0) continue;
                        body.transform.position = body.transform.position + (Vector3)(n * Math.Min(ox, oy));
                        if (n.x * body.velocity.x < 0) body.velocity.x = 0;
                        if (n.y * body.velocity.y < 0) body.velocity.y = 0;
                    }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            var fresh = new List<(Collider2D a, Collider2D b, Vector2 n)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Dynamic(a.gameObject) && !Dynamic(b.gameObject)) continue;
                    var n = Normal(a, b, out float ox, out float oy);
                    if (ox < -Touch || oy < -Touch) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) fresh.Add((a, b, n));
                }
            touching = now;
            // Only Enter messages are sent here; Unity also sends Stay and Exit messages for
            // collisions and triggers.
            foreach (var (a, b, n) in fresh)
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a.gameObject, "OnTriggerEnter2D", b);
                    Tell(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Tell(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, gameObject = b.gameObject, contacts = new[] { new ContactPoint2D { normal = n } } });
                    Tell(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, gameObject = a.gameObject, contacts = new[] { new ContactPoint2D { normal = -n } } });
                }
        }

        static void Tell(GameObject o, string message, object arg)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                if (b) Engine.Send(b, message, arg);
        }
    }
}
