/*
 * Exercises the audio manager: one-shot sounds built as child objects under a container, the
 * Sounds preference and empty clip arrays that suppress them, and how music, volume, mute and
 * time-scale changes reach its audio sources and mixers.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class ManagerAudioTests : SceneTest
{
    /// <summary>
    /// Both clips last half a second, which sets when a played sound object is expected to be gone.
    /// </summary>
    private readonly AudioClip[] clips = { new AudioClip { name = "Step", length = .5f }, new AudioClip { name = "Thud", length = .5f } };

    [Fact]
    public void ASoundPlaysFromItsOwnObjectUnderTheContainersAndGoesOncePlayed()
    {
        PlayerPrefs.SetInt("Sounds", 1);

        ManagerAudio.instance.MakeSound(clips, new Vector2(1f, 2f));

        Transform containers = GameObject.Find("Sound Containers").transform;
        Assert.Equal(1, containers.childCount);
        Transform sound = containers.GetChild(0);
        Assert.Equal(new Vector3(1f, 2f), sound.position);
        AudioSource source = sound.GetComponent<AudioSource>();
        Assert.Contains(source.clip, clips);
        Assert.Equal(source.clip.name, sound.name);
        Assert.InRange(source.pitch, ManagerSettings.minSoundsPitch, ManagerSettings.maxSoundsPitch);
        Assert.Equal(ManagerAudio.activeSounds.Count, source.priority);
        Assert.Same(Resources.Load<AudioMixerGroup>("Sound"), source.outputAudioMixerGroup);
        Assert.True(source.isPlaying);

        // Two 0.3 s steps straddle the 0.5 s clip length: the object is present after 0.3 s and
        // destroyed after 0.6 s.
        Engine.Step(.3f);
        Assert.True(sound != null);
        Engine.Step(.3f);
        Assert.True(sound == null);
    }

    [Fact]
    public void NoSoundIsMadeWithTheSoundsPrefOffOrNoClips()
    {
        // SceneTest clears all preferences, so this first call runs with Sounds unset and must
        // make nothing; the second is stopped only by the empty clip array.
        ManagerAudio.instance.MakeSound(clips, Vector2.zero);
        PlayerPrefs.SetInt("Sounds", 1);
        ManagerAudio.instance.MakeSound(new AudioClip[0], Vector2.zero);

        Assert.Null(GameObject.Find("Sound Containers"));
    }

    [Fact]
    public void MusicVolumesMutingAndPitchReachTheSourcesAndMixers()
    {
        ManagerAudio audio = ManagerAudio.instance;
        // Index 1 is the music source and 0 and 2 are sound sources, which the mute checks below
        // rely on.
        AudioSource[] sources = audio.GetComponents<AudioSource>();
        AudioMixer soundsGroupMixer = Resources.Load<AudioMixerGroup>("Sound").audioMixer;

        audio.PlayMusic(clips[0]);
        Assert.Same(clips[0], sources[1].clip);
        Assert.True(sources[1].isPlaying);

        audio.SetSoundVolume(-10f);
        audio.SetMusicVolume(-20f);
        audio.soundsMixer.GetFloat("Volume", out float soundVolume);
        audio.musicMixer.GetFloat("Volume", out float musicVolume);
        Assert.Equal(-10f, soundVolume);
        Assert.Equal(-20f, musicVolume);

        audio.MuteSounds();
        soundsGroupMixer.GetFloat("Volume", out float muted);
        Assert.True(sources[0].mute && sources[2].mute && audio.areSoundsMuted);
        Assert.False(sources[1].mute);
        // Muting sets the sound group's Volume to -80; unmuting puts it back to 0.
        Assert.Equal(-80f, muted);
        audio.UnmuteSounds();
        soundsGroupMixer.GetFloat("Volume", out float unmuted);
        Assert.False(sources[0].mute || sources[2].mute || audio.areSoundsMuted);
        Assert.Equal(0f, unmuted);

        audio.MuteMusic();
        Assert.True(sources[1].mute && audio.isMusicMuted);
        audio.UnmuteMusic();
        Assert.False(sources[1].mute || audio.isMusicMuted);

        // Time scale is shared by later tests, so it goes back to 1 right after the stepped frame
        // that carried it into the sounds mixer's Pitch.
        Time.timeScale = .5f;
        Engine.Step(Frame);
        Time.timeScale = 1f;
        audio.soundsMixer.GetFloat("Pitch", out float pitch);
        Assert.Equal(.5f, pitch);
    }
}
