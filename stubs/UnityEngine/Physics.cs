// A stand-in for the Unity engine's 2D physics, not the engine: bodies fall under gravity, rest on colliders that
// have no body, and tell their scripts when they begin to touch. Every collider is a box here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;

        // A force over one step of 0.02 s.
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x / mass * 0.02f;
            velocity.y += force.y / mass * 0.02f;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 half => default;

        // left, bottom, right, top
        internal float[] Box()
        {
            var p = transform.position;
            var h = half;
            return new[] { p.x + offset.x - h.x, p.y + offset.y - h.y, p.x + offset.x + h.x, p.y + offset.y + h.y };
        }

        internal static bool Overlap(float[] a, float[] b) => a[0] < b[2] && b[0] < a[2] && a[1] < b[3] && b[1] < a[3];
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 half => new Vector2(size.x / 2, size.y / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The circle is tested as the square around it, 2 × radius on each side, in every overlap
        /// here, unlike Unity, which tests the round shape.
        /// </summary>
        internal override Vector2 half => new Vector2(radius, radius);
    }

    public static class Physics2D
    {
        internal static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask)
        {
            foreach (var c in Engine.Live<Collider2D>().Where(c => c.enabled))
            {
                if ((layerMask.value >> c.gameObject.layer & 1) == 0) continue;
                var b = c.Box();
                float dx = Math.Max(Math.Max(b[0] - point.x, point.x - b[2]), 0), dy = Math.Max(Math.Max(b[1] - point.y, point.y - b[3]), 0);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        static IEnumerable<Collider2D> Colliders(GameObject owner) => owner.GetComponents<Collider2D>().Where(c => c.enabled);

        internal static void Step()
        {
            var bodies = Engine.Live<Rigidbody2D>();
            var ground = Engine.Live<Collider2D>().Where(c => c.enabled && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (var rb in bodies)
            {
                var t = rb.transform;
                rb.velocity.y -= 9.81f * rb.gravityScale * 0.02f;
                t.position.x += rb.velocity.x * 0.02f;
                t.position.y += rb.velocity.y * 0.02f;
                foreach (var c in Colliders(rb.gameObject))
                    foreach (var g in ground)
                        if (rb.velocity.y <= 0 && Collider2D.Overlap(c.Box(), g.Box()))
                        {
                            t.position.y += g.Box()[3] - c.Box()[1];
                            rb.velocity = default;
                        }
            }
            var now = new HashSet<(GameObject, GameObject)>();
            for (var i = 0; i < bodies.Count; i++)
                for (var j = i + 1; j < bodies.Count; j++)
                {
                    GameObject a = bodies[i].gameObject, b = bodies[j].gameObject;
                    var contact = (from ca in Colliders(a) from cb in Colliders(b) where Collider2D.Overlap(ca.Box(), cb.Box()) select (ca, cb)).FirstOrDefault();
                    if (contact.ca == null) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Any two overlapping bodies get OnTriggerEnter2D here, and a collider with no
                    // body never does; Unity sends OnCollisionEnter2D to two solid colliders, and
                    // also raises trigger events between a body and a bodiless trigger.
                    foreach (var mb in a.GetComponents<MonoBehaviour>()) Engine.Call(mb, "OnTriggerEnter2D", contact.cb);
                    foreach (var mb in b.GetComponents<MonoBehaviour>()) Engine.Call(mb, "OnTriggerEnter2D", contact.ca);
                }
            touching = now;
        }
    }
}
