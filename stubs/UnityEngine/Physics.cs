// Stand-in for the game engine (not the engine itself): colliders, bodies and physics queries as src/
// calls them. Nothing is simulated: bodies keep their velocity, and the host tells which colliders
// touch with Physics.Enter, Stay and Exit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        readonly Vector3 point;

        internal Collision(Collider other, Vector3 point)
        {
            collider = other;
            this.point = point;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint GetContact(int index) => new ContactPoint { point = point };
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>A box of size about center, turned with its transform.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        Vector3 ToLocal(Vector3 point) => Quaternion.Inverse(transform.rotation) * (point - transform.position) - center;

        internal Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 local = ToLocal(point), half = size / 2;
            var clamped = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
            return transform.position + transform.rotation * (clamped + center);
        }

        /// <summary>Where a ray from outside enters the box grown by margin on every side.</summary>
        internal bool Intersect(Vector3 origin, Vector3 direction, float margin, out float distance)
        {
            Vector3 o = ToLocal(origin), d = Quaternion.Inverse(transform.rotation) * direction, half = size / 2 + Vector3.one * margin;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (Math.Abs(o[i]) > half[i]) near = float.PositiveInfinity;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near >= 0 && near <= far;
        }
    }

    public enum ForceMode { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 1 << 1,
        FreezePositionY = 1 << 2,
        FreezePositionZ = 1 << 3,
        FreezeRotationX = 1 << 4,
        FreezeRotationY = 1 << 5,
        FreezeRotationZ = 1 << 6,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public RigidbodyConstraints constraints;

        /// <summary>Impulse adds force / mass to velocity; Force adds that over Time.deltaTime.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.deltaTime;
    }

    /// <summary>Keeps its settings; nothing pulls.</summary>
    public class SpringJoint : Component
    {
        public bool autoConfigureConnectedAnchor = true;
        public Vector3 anchor, connectedAnchor;
        public float spring, damper, minDistance, maxDistance, massScale = 1;
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Moves by the whole motion and returns nothing; Unity's CharacterController stops or
        /// slides at colliders in the way and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public static class Physics
    {
        /// <summary>
        /// This value is fixed and has no setter; in Unity it is only the default, and scripts can
        /// assign Physics.gravity.
        /// </summary>
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);

        /// <summary>
        /// Queries in this stub see only BoxColliders; Unity's queries also find sphere, capsule,
        /// mesh and other collider shapes.
        /// </summary>
        static IEnumerable<BoxCollider> Colliders(int layerMask) =>
            Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Any(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest collider that a sphere moving along direction meets; hitInfo.point lies on that collider.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 unit = direction.normalized;
            foreach (BoxCollider c in Colliders(layerMask))
                if (c.Intersect(origin, unit, radius, out float distance) && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { point = c.ClosestPoint(origin + unit * distance), distance = distance, collider = c };
            return hitInfo.collider != null;
        }

        /// <summary>Host: the two colliders begin to touch.</summary>
        public static void Enter(Collider a, Collider b) => Contact(a, b, "Enter");

        /// <summary>Host: the two colliders go on touching, one physics step.</summary>
        public static void Stay(Collider a, Collider b) => Contact(a, b, "Stay");

        /// <summary>Host: the two colliders part.</summary>
        public static void Exit(Collider a, Collider b) => Contact(a, b, "Exit");

        static bool Touchable(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void Contact(Collider a, Collider b, string phase)
        {
            // Messages go out even when neither collider's object has a Rigidbody; Unity sends
            // collision and trigger messages only when at least one of the pair has one.
            if (!Touchable(a) || !Touchable(b)) return;
            bool trigger = a.isTrigger || b.isTrigger;
            Tell(a, b, phase, trigger);
            Tell(b, a, phase, trigger);
        }

        static void Tell(Collider self, Collider other, string phase, bool trigger)
        {
            object message = trigger ? other : new Collision(other, Touching(other, self.transform.position));
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(script, (trigger ? "OnTrigger" : "OnCollision") + phase, message);
        }

        static Vector3 Touching(Collider other, Vector3 from) => other is BoxCollider box ? box.ClosestPoint(from) : other.transform.position;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Keeps its destination; there is no path finding.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
