// Plain stand-in of the Unity engine: physics state holders (no simulation; contacts come from the host through Engine).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool isTrigger, enabled = true;
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Transform transform;
        public Rigidbody rigidbody;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint { public Vector3 point, normal; }
}
