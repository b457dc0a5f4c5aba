/*
 * Plays clips from the clips list by name. Music goes through one reused looping source; sounds
 * get one source per name, made on first play and reused after. The stored volumes apply to
 * sources when set and to sources made later. Update mutes or unmutes everything each frame
 * through AudioListener.volume from LocalDB.soundOff.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the scene's clips by name: music at the music volume, sounds at the sound volume. Nothing is heard
/// while LocalDB.soundOff.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;

    public List<AudioClip> clips;

    private AudioSource music;
    private readonly List<AudioSource> sounds = new List<AudioSource>();
    private float musicVolume = 1f;
    private float soundVolume = 1f;

    /// <summary>
    /// Null in a scene without one.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            // Unity's null check is also true for a destroyed instance, so after a scene change
            // the lookup runs again.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        // Runs every frame, so a change to soundOff takes effect on the next frame without
        // touching any source.
        AudioListener.volume = LocalDB.soundOff ? 0f : 1f;
    }

    public void PlayMusic(string name)
    {
        if (music == null)
        {
            music = gameObject.AddComponent<AudioSource>();
        }
        // The same source gets the new clip, so only one music plays at a time.
        music.clip = clips.Find(c => c.name == name);
        music.loop = true;
        music.volume = musicVolume;
        music.Play();
    }

    public void PlaySound(string name, bool loop = false)
    {
        // Sounds are matched by clip name, so repeated plays reuse one source and restart it.
        AudioSource source = sounds.Find(s => s.clip.name == name);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = clips.Find(c => c.name == name);
            sounds.Add(source);
        }
        // Loop and the current sound volume are applied again on every play.
        source.loop = loop;
        source.volume = soundVolume;
        source.Play();
    }

    public void StopSound(string name)
    {
        // A name never played has no source, and nothing happens.
        AudioSource source = sounds.Find(s => s.clip.name == name);
        if (source != null)
        {
            source.Stop();
        }
    }

    public void SetMusicVolume(float volume)
    {
        // Kept for music started later as well as applied now.
        musicVolume = volume;
        if (music != null)
        {
            music.volume = volume;
        }
    }

    public void SetSoundVolume(float volume)
    {
        // Reaches only sources made by PlaySound. Those from CreateSoundSource keep the volume
        // they were made with.
        soundVolume = volume;
        foreach (AudioSource source in sounds)
        {
            source.volume = volume;
        }
    }

    /// <summary>
    /// Adds a sound to the parent's child "Audio", made if missing, at volume times the sound volume.
    /// </summary>
    public AudioSource CreateSoundSource(Transform parent, AudioClip clip, float volume, float pitch, bool loop, bool playOnAwake)
    {
        // Looks for a direct child named Audio, so more sources on one parent share it.
        Transform audio = parent.Find("Audio");
        if (audio == null)
        {
            audio = new GameObject("Audio").transform;
            audio.parent = parent;
            audio.localPosition = Vector3.zero;
        }
        AudioSource source = audio.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        // Volume 0.5 with sound volume 0.8 gives 0.4. The source is returned without being played;
        // playOnAwake or the caller starts it.
        source.volume = volume * soundVolume;
        source.pitch = pitch;
        source.loop = loop;
        source.playOnAwake = playOnAwake;
        return source;
    }
}
