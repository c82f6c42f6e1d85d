// Stand-in for the Unity engine's MonoBehaviour; Engine sends its messages by name.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool isAwake;
        internal bool isStarted;
    }
}
