// Stand-in for the Unity engine's AudioMixerGroup: a group always belongs to a mixer of its own.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; } = new AudioMixer();
    }
}
