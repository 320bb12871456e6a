// Stand-in for the game engine's physics (not the engine): colliders and bodies hold their values, queries answer by position;
// nothing is simulated, contacts come from the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum RigidbodyConstraints { None }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CharacterController : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public float drag;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
        /// <summary>
        /// This stub ignores the torque. Unity would change the body's angular velocity.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode) { }
        Vector3 Change(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return Vector3.zero;
            return mode == ForceMode.Impulse ? f / mass : f * Engine.FrameTime / mass;
        }
        /// <summary>
        /// This stub moves the object at once. Unity applies the move in the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class Collision
    {
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Collision(Collider other) { collider = other; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders()
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            // A collider is matched by its object's position alone, not by its shape as in Unity,
            // so a large collider whose centre lies outside the radius is missed.
            return Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            return Colliders().Where(c =>
            {
                Vector3 d = c.transform.position - center;
                return System.Math.Abs(d.x) <= halfExtents.x && System.Math.Abs(d.y) <= halfExtents.y && System.Math.Abs(d.z) <= halfExtents.z;
            }).ToArray();
        }
        public static void IgnoreCollision(Collider a, Collider b) { Engine.ignored.Add((a, b)); }
    }

    // Moves its object straight toward its destination at its speed while enabled.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        bool hasPath;
        Vector3 target;
        public Vector3 destination { get { return hasPath ? target : transform.position; } }
        public bool SetDestination(Vector3 position) { target = position; hasPath = true; return true; }
        internal override void EngineUpdate()
        {
            if (enabled && hasPath) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }
}
