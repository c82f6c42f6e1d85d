// Stand-in for the Unity engine's CollisionDetectionMode2D.
namespace UnityEngine
{
    public enum CollisionDetectionMode2D
    {
        Discrete,
        Continuous
    }
}
