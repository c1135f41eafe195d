// Stand-in for the Unity engine, which is not here: physics without simulation. Forces change a
// body's velocities as the force modes do, over a fixed step of 0.02 s and a unit mass and inertia;
// nothing moves bodies but the scripts and the host.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public float maxAngularVelocity = 7;

        static Vector3 Change(Vector3 force, ForceMode mode) =>
            mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * 0.02f : force;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                velocity += Change(force, mode);
        }

        // The body has no shape here, so only the push, not the turn, of a force off its centre is kept.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);

        // The body's rotation is not kept, so its own axes are the world's.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
                return;
            angularVelocity += Change(torque, mode);
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
        }

        // The push fades with distance to nothing at the radius and comes from a point lowered by
        // the upwards modifier.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float falloff = 1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius;
            var away = transform.position - explosionPosition + new Vector3(0, upwardsModifier, 0);
            if (falloff > 0 && away.magnitude > 0)
                AddForce(away * (explosionForce * falloff / away.magnitude));
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class SpringJoint : Component
    {
        public float spring;
    }

    public struct JointSpring
    {
        public float spring, damper, targetPosition;
    }

    public class HingeJoint : Component
    {
        public bool useSpring;
        public JointSpring spring;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.objects.Where(o => o.activeInHierarchy && Vector3.Distance(o.transform.position, position) <= radius)
                .Select(o => o.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToArray();
    }
}
