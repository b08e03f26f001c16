// Stand-ins for Unity's physics components: they hold their values; there is no simulation
// (AddForce changes the velocity plainly). Trigger and collision messages are sent by the host or a test.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Built from the transform's position and local scale. Unity's world-space bounds come
        /// from the collider's own shape and center.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Velocity changes at once. Unity accumulates forces and applies them at the next
            // physics step.
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
            else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
            else velocity += force * Time.fixedDeltaTime / mass;
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            Vector3 t = transform.rotation * torque;
            angularVelocity += mode == ForceMode.Acceleration ? t * Time.fixedDeltaTime : t * Time.fixedDeltaTime / mass;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    // what OnCollisionEnter receives: the other object and where they touch
    public class Collision
    {
        public Collision(Collider other, Vector3 point) { collider = other; contacts = new[] { new ContactPoint { point = point } }; }
        public ContactPoint[] contacts { get; private set; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }
}
