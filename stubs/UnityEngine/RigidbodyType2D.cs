// Stand-in for the Unity engine's RigidbodyType2D.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }
}
