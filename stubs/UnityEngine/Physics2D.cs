// Stand-in for the Unity engine's 2D physics, kept plain: rigid bodies under gravity and drag,
// circle colliders only; a body touching a static circle is pushed out, bounces by its material
// and is slowed by friction; collision and trigger messages on first contact; raycasts.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class PhysicsMaterial2D
    {
        public float bounciness { get; set; }
        public float friction { get; set; } = 0.4f;
    }

    public class Rigidbody2D : Component
    {
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float gravityScale { get; set; } = 1f;
        public Vector2 velocity { get; set; }
        /// <summary>Degrees per second.</summary>
        public float angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Vector2 position => transform.position;

        internal Vector2 Force;
        internal float Torque;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity += force / mass;
            else
                Force += force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                angularVelocity += torque / Inertia;
            else
                Torque += torque;
        }

        // A unit disc (m r^2 / 2), per degree so that torque / Inertia is in deg/s.
        internal float Inertia => mass * 0.5f * Mathf.Deg2Rad;
        internal bool Moving => gameObject.activeInHierarchy && simulated && !isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
        /// <summary>In local units; the world radius is scaled by the transform.</summary>
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
    }

    public class Collision2D
    {
        /// <summary>The other collider.</summary>
        public Collider2D collider { get; internal set; }
        /// <summary>The other collider's body, or null for a static one.</summary>
        public Rigidbody2D rigidbody { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;
    }

    public static class LayerMask
    {
        /// <summary>Layer names by index: 0 "Default", 8 "Ground".</summary>
        private static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ground" };

        public static int NameToLayer(string layerName) => System.Array.IndexOf(Names, layerName);

        public static int GetMask(params string[] layerNames)
        {
            var mask = 0;
            foreach (var name in layerNames)
                mask |= 1 << NameToLayer(name);
            return mask;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        /// <summary>Nearest hit against the circles on the masked layers; point is zero without a hit.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            direction = direction.normalized;
            foreach (var c in Object.FindObjectsOfType<CircleCollider2D>())
            {
                // Trigger colliders are never hit here. In Unity, raycasts hit triggers while
                // Physics2D.queriesHitTriggers keeps its default of true.
                if (c.isTrigger || !On(c) || (layerMask & 1 << c.gameObject.layer) == 0)
                    continue;
                var f = origin - (Vector2)c.transform.position;
                float r = c.WorldRadius, b = Vector2.Dot(f, direction), inside = Vector2.Dot(f, f) - r * r, disc = b * b - inside;
                var t = inside < 0 ? 0 : -b - Mathf.Sqrt(disc);
                if (disc < 0 || t < 0 || t > distance)
                    continue;
                distance = t;
                hit.point = origin + direction * t;
                hit.collider = c;
            }
            return hit;
        }

        private static HashSet<(CircleCollider2D, CircleCollider2D)> _touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        private static bool On(Collider2D c) => c && c.enabled && c.gameObject.activeInHierarchy;

        /// <summary>One physics step; the engine loop calls it after each FixedUpdate.</summary>
        internal static void Simulate(float deltaTime)
        {
            var colliders = Object.FindObjectsOfType<CircleCollider2D>();
            var touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.Moving)
                    continue;
                var v = body.velocity + (gravity * body.gravityScale + body.Force / body.mass) * deltaTime;
                body.velocity = v / (1 + body.drag * deltaTime);
                body.angularVelocity = (body.angularVelocity + body.Torque / body.Inertia * deltaTime) / (1 + body.angularDrag * deltaTime);
                body.Force = Vector2.zero;
                body.Torque = 0;
                var t = body.transform;
                t.position += (Vector3)(body.velocity * deltaTime);
                t.Rotate(0, 0, body.angularVelocity * deltaTime);
                var own = body.GetComponent<CircleCollider2D>();
                foreach (var other in colliders)
                {
                    var rb = other.GetComponent<Rigidbody2D>();
                    // A moving body is tested only against static circles and simulated kinematic
                    // bodies, so two dynamic bodies pass through each other here. In Unity they
                    // collide.
                    if (!body.Moving || !On(own) || !On(other) || rb && !(rb.simulated && rb.isKinematic))
                        continue;
                    Vector2 center = other.transform.position;
                    var delta = (Vector2)t.position - center;
                    float d = delta.magnitude, r = own.WorldRadius + other.WorldRadius;
                    if (d >= r + 0.01f)
                        continue;
                    var pair = (own, other);
                    touching.Add(pair);
                    var first = !_touching.Contains(pair);
                    if (own.isTrigger || other.isTrigger)
                    {
                        if (first)
                        {
                            other.gameObject.SendMessage("OnTriggerEnter2D", own);
                            body.gameObject.SendMessage("OnTriggerEnter2D", other);
                        }
                        continue;
                    }
                    var n = d > 0 ? delta / d : Vector2.up;
                    t.position += (Vector3)(n * (r - d));
                    var before = body.velocity;
                    var vn = Vector2.Dot(before, n);
                    if (vn < 0)
                    {
                        var m = body.sharedMaterial ?? new PhysicsMaterial2D();
                        var newVn = vn < -1 ? -m.bounciness * vn : 0;
                        var tangent = before - n * vn;
                        body.velocity = n * newVn + tangent.normalized * Mathf.Max(0, tangent.magnitude - m.friction * (newVn - vn));
                    }
                    if (first)
                    {
                        var contacts = new[] { new ContactPoint2D { point = center + n * other.WorldRadius, normal = n } };
                        other.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = own, rigidbody = body, relativeVelocity = before, contacts = contacts });
                        body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other, rigidbody = rb, relativeVelocity = before, contacts = contacts });
                    }
                }
            }
            _touching = touching;
        }
    }
}
