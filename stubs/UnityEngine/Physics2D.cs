// Stand-in for the Unity engine's 2D physics, kept plain: rigid bodies under gravity and drag,
// circle colliders only; a body touching a static circle is pushed out, bounces by its material
// and is slowed by friction; collision and trigger messages on first contact; raycasts.
using System;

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

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => throw new NotImplementedException();
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) => throw new NotImplementedException();
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
        /// <summary>In local units; the world radius is scaled by the transform.</summary>
        public float radius { get; set; } = 0.5f;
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
        public static int NameToLayer(string layerName) => throw new NotImplementedException();
        public static int GetMask(params string[] layerNames) => throw new NotImplementedException();
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        /// <summary>Nearest hit against the circles on the masked layers; point is zero without a hit.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => throw new NotImplementedException();

        /// <summary>One physics step; the engine loop calls it after each FixedUpdate.</summary>
        internal static void Simulate(float deltaTime) => throw new NotImplementedException();
    }
}
