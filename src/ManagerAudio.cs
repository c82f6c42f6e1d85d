/*
 * Acts as a singleton audio hub, assigned in Awake. MakeSound creates a separate AudioSource
 * object for each call under a shared "Sound Containers" object. Each source gets a random clip
 * and pitch and is routed through the "Sound" mixer group loaded from Resources. Volume and mute
 * are set through the mixers' exposed "Volume" parameters and three fixed AudioSources.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class ManagerAudio : MonoBehaviour
{
    public static ManagerAudio instance;

    public static List<AudioSource> activeSounds = new List<AudioSource>();

    private AudioSource soundsSource;
    private AudioSource soundsSource2;
    private AudioSource musicSource;

    [HideInInspector]
    public bool areSoundsMuted;

    [HideInInspector]
    public bool isMusicMuted;

    [SerializeField]
    public AudioMixer soundsMixer;

    [SerializeField]
    public AudioMixer musicMixer;

    private AudioMixerGroup soundsAudioMixerGroup;

    private void Awake()
    {
        instance = this;

        soundsAudioMixerGroup = Resources.Load<AudioMixerGroup>("Sound");

        // Requires at least three AudioSource components on this object, in the order sounds,
        // music, second sounds.
        soundsSource = GetComponents<AudioSource>()[0];
        musicSource = GetComponents<AudioSource>()[1];
        soundsSource2 = GetComponents<AudioSource>()[2];
    }

    private void Update()
    {
        // Ties sound pitch to game speed: a timeScale of 0.5 halves the pitch.
        soundsMixer.SetFloat("Pitch", Time.timeScale);
    }

    public void MakeSound(AudioClip[] audioClips, Vector2 position)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so sounds stay silent until "Sounds" is
        // set to a nonzero value. An empty clip array also plays nothing.
        if (audioClips.Length == 0 || PlayerPrefs.GetInt("Sounds") == 0)
        {
            return;
        }

        if (activeSounds == null)
        {
            activeSounds = new List<AudioSource>();
        }

        GameObject container = null;

        // The parent object is looked up by name on every call and created on first use.
        if (!GameObject.Find("Sound Containers"))
        {
            container = new GameObject("Sound Containers");
        }
        else
        {
            container = GameObject.Find("Sound Containers");
        }

        int rand = Random.Range(0, audioClips.Length);

        GameObject sound = new GameObject(audioClips[rand].name);
        sound.transform.parent = container.transform;
        sound.transform.position = position;

        AudioSource audioSource = sound.AddComponent<AudioSource>();
        audioSource.spatialBlend = 0.9f;
        audioSource.playOnAwake = false;
        audioSource.clip = audioClips[rand];
        audioSource.pitch = Random.Range(ManagerSettings.minSoundsPitch, ManagerSettings.maxSoundsPitch);
        activeSounds.Add(audioSource);
        // Unity treats larger priority values as less important, so each sound added while the
        // list grows gets lower priority than the earlier ones.
        audioSource.priority = activeSounds.Count;
        audioSource.outputAudioMixerGroup = soundsAudioMixerGroup;
        audioSource.Play();

        sound.AddComponent<DestroyWhenSoundDonePlaying>();
    }

    public void PlayMusic(AudioClip audioClip)
    {
        musicSource.clip = audioClip;
        musicSource.Play();
    }

    public void SetSoundVolume(float value)
    {
        soundsMixer.SetFloat("Volume", value);
    }

    public void SetMusicVolume(float value)
    {
        musicMixer.SetFloat("Volume", value);
    }

    public void MuteSounds()
    {
        soundsSource.mute = soundsSource2.mute = areSoundsMuted = true;
        // -80 dB is treated as silence and 0 dB as unchanged level.
        soundsAudioMixerGroup.audioMixer.SetFloat("Volume", -80f);
    }

    public void UnmuteSounds()
    {
        soundsSource.mute = soundsSource2.mute = areSoundsMuted = false;
        soundsAudioMixerGroup.audioMixer.SetFloat("Volume", 0f);
    }

    public void MuteMusic()
    {
        musicSource.mute = isMusicMuted = true;
    }

    public void UnmuteMusic()
    {
        musicSource.mute = isMusicMuted = false;
    }
}
