// Stand-in for the Unity engine's AudioSource: nothing is heard; it plays for the clip's length.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public int priority = 128;
        public float spatialBlend;
        public bool playOnAwake = true;
        public bool mute;
        public AudioMixerGroup outputAudioMixerGroup;

        private bool hasPlayed;
        private float playedAt;

        public bool isPlaying => hasPlayed && clip && Time.time - playedAt < clip.length;

        public void Play()
        {
            hasPlayed = true;
            playedAt = Time.time;
        }
    }
}
