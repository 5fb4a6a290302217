// Stand-in for the game engine's physics (UnityEngine): box colliders, the character controller,
// rigid bodies and ray casts, all on axis-aligned boxes; contact messages are sent by Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => default;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        public Vector3 center { get; set; }

        /// <summary>The box around the turned corners.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    var corner = transform.LocalToWorld(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)));
                    for (int a = 0; a < 3; a++) { min[a] = MathF.Min(min[a], corner[a]); max[a] = MathF.Max(max[a], corner[a]); }
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>
    /// The controller is a box here, radius × 2 wide and height tall in world scale; Unity's
    /// CharacterController is a capsule.
    /// </summary>
    public class CharacterController : Collider
    {
        public float height { get; set; } = 2;
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        public CollisionFlags collisionFlags { get; private set; }
        public bool isGrounded => (collisionFlags & CollisionFlags.Below) != 0;

        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.LocalToWorld(center), new Vector3(radius * 2 * MathF.Abs(s.x), height * MathF.Abs(s.y), radius * 2 * MathF.Abs(s.z)));
            }
        }

        /// <summary>
        /// Move returns nothing here and slides the box one axis at a time with no slopes or step
        /// offset; Unity's Move returns the CollisionFlags and sweeps a capsule.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            var stopped = Physics.Sweep(gameObject, bounds, motion);
            collisionFlags = (stopped.y == 0 ? CollisionFlags.None : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above)
                | (stopped.x + stopped.z > 0 ? CollisionFlags.Sides : CollisionFlags.None);
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 inertiaTensor { get; set; } = new Vector3(1, 1, 1);

        /// <summary>
        /// The velocity changes at once, even on a kinematic body; Unity applies the force at the
        /// next physics step and a kinematic body ignores it.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force) force = force * Time.fixedDeltaTime / mass;
            if (mode == ForceMode.Acceleration) force = force * Time.fixedDeltaTime;
            if (mode == ForceMode.Impulse) force = force / mass;
            velocity += force;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
    }

    public class Collider2D : Component { }

    public class Collision2D { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Colliders() => Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

        /// <summary>Moves the object's box along y, then x, then z, each axis stopped at the first
        /// non-trigger collider of another object ahead (one it sinks into a little pushes it back out);
        /// returns 1 for each axis that was stopped.</summary>
        internal static Vector3 Sweep(GameObject mover, Bounds box, Vector3 motion)
        {
            const float eps = 1e-4f;
            var stops = Vector3.zero;
            var others = Colliders().Where(c => !c.isTrigger && c.gameObject != mover).Select(c => c.bounds).ToList();
            foreach (int a in new[] { 1, 0, 2 })
            {
                float d = motion[a];
                if (d == 0) continue;
                bool stopped = false;
                foreach (var o in others)
                {
                    if (Enumerable.Range(0, 3).Any(b => b != a && (box.min[b] >= o.max[b] - eps || box.max[b] <= o.min[b] + eps))) continue;
                    if (motion[a] > 0 && o.min[a] > box.center[a] && o.min[a] < box.max[a] + d) { d = MathF.Min(d, o.min[a] - box.max[a]); stopped = true; }
                    if (motion[a] < 0 && o.max[a] < box.center[a] && o.max[a] > box.min[a] + d) { d = MathF.Max(d, o.max[a] - box.min[a]); stopped = true; }
                }
                var step = Vector3.zero;
                step[a] = d;
                mover.transform.position += step;
                box.center += step;
                if (stopped) stops[a] = 1;
            }
            return stops;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity) => Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit);

        /// <summary>The nearest collider on the ray; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            hit.distance = maxDistance;
            var dir = direction.normalized;
            foreach (var c in Colliders())
            {
                var b = c.bounds;
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int a = 0; a < 3 && near <= far; a++)
                {
                    inside &= origin[a] >= b.min[a] && origin[a] <= b.max[a];
                    if (MathF.Abs(dir[a]) < 1e-8f)
                    {
                        if (origin[a] < b.min[a] || origin[a] > b.max[a]) far = -1;
                        continue;
                    }
                    float t1 = (b.min[a] - origin[a]) / dir[a], t2 = (b.max[a] - origin[a]) / dir[a];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (!inside && near <= far && near <= hit.distance)
                    hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }
    }
}
