// Stand-in for the Unity engine's AudioClip: a silent clip of a given length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }
}
