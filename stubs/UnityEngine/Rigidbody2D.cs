// Stand-in for the Unity engine's Rigidbody2D: no simulation, a body keeps the velocity it is given.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType;
        public CollisionDetectionMode2D collisionDetectionMode;

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        /// <summary>A body with no velocity and no spin is asleep.</summary>
        public bool IsSleeping() => velocity.x == 0f && velocity.y == 0f && angularVelocity == 0f;
    }
}
