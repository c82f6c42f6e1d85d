// Stand-in for the Unity engine's Behaviour; no engine runs here.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => this && enabled && gameObject.activeInHierarchy;
    }
}
