// Stand-in for UnityEngine's physics components: colliders, Rigidbody, ConstantForce, PhysicMaterial (data only).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public PhysicMaterial material { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class MeshCollider : Collider { }

    /// <summary>
    /// Only stores mass and isKinematic; nothing moves the body, unlike Unity's physics simulation.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
    }

    public class PhysicMaterial : Object { }
}
