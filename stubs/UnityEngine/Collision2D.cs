// Stand-in for the Unity engine's Collision2D: what one side of a contact is told of the other.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
        }

        /// <summary>The incoming collider.</summary>
        public Collider2D collider { get; }

        /// <summary>This side's own collider.</summary>
        public Collider2D otherCollider { get; }

        public Rigidbody2D rigidbody => collider.attachedRigidbody;

        public Transform transform => rigidbody ? rigidbody.transform : collider.transform;

        public GameObject gameObject => transform.gameObject;
    }
}
