/*
 * Plays background music and per-GameObject sound effects, with volumes kept in the GameManager
 * profile. Awake tags the object so GetInstance can find it, adds the music AudioSource and caches
 * every AudioClip under Resources/Sounds by name. Start reorders the music tracks with Shuffle,
 * and PlayNextMusicTrack chains them by rescheduling itself when the current clip ends. Each
 * GameObject that plays a sound gets its own AudioSource, added to this controller's object and
 * kept in a dictionary keyed by that GameObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Static so it outlives this instance; with continuousBackgroundMusic set, a new controller
    /// resumes music from this time.
    /// </summary>
    protected static float lastMusicTime = 0;
    protected AudioSource musicAudioSource;
    public List<AudioClip> musicTracks = new List<AudioClip>();
    protected int currentMusicTrack = 0;
    protected Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
    protected Dictionary<GameObject, AudioSource> audioSources = new Dictionary<GameObject, AudioSource>();
    public bool continuousBackgroundMusic = false;

    // Use this for initialization
    void Awake()
    {
        gameObject.tag = "SoundController";
        musicAudioSource = gameObject.AddComponent<AudioSource>();

        //cache sounds
        UnityEngine.Object[] soundResources = Resources.LoadAll("Sounds", typeof(AudioClip));
        foreach (AudioClip soundResource in soundResources)
        {
            // Clip names must be unique, because Dictionary.Add throws on a repeated key.
            sounds.Add(soundResource.name, soundResource);
        }
    }

    void Start()
    {
        //start the music tracks
        if (!continuousBackgroundMusic)
        {
            // Without continuous music, each new controller starts its tracks from the beginning.
            lastMusicTime = 0;
        }

        if(musicTracks.Count > 0)
        {
            musicTracks.Shuffle();
            PlayNextMusicTrack();
        }        
    }


    public static SoundController GetInstance()
    {
        return GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
    }


    public void SetSoundVolume(float volume)
    {
        GameManager.GetProfile().SetSoundVolume(volume);
        // Sets every source to the raw global volume, replacing any per-object scaling from
        // SetGameObjectSoundVolume.
        foreach (AudioSource audioSource in audioSources.Values)
        {
            audioSource.volume = volume;
        }
    }

    public float GetSoundVolume()
    {
        return GameManager.GetProfile().GetSoundVolume();
    }


    public void SetMusicVolume(float volume)
    {
        GameManager.GetProfile().SetMusicVolume(volume);
        // Music plays at half the stored setting, so 0.6 gives 0.3, and it is muted below 0.01.
        musicAudioSource.volume = 0.5f * volume;
        musicAudioSource.mute = (volume < 0.01f);
    }

    public float GetMusicVolume()
    {
        return GameManager.GetProfile().GetMusicVolume();
    }


    public void SetGameObjectSoundVolume (GameObject gameObject, float soundVolume)
    {
        if (!audioSources.ContainsKey(gameObject))
        {
            return;
        }

        // Per-object volume is scaled by the global setting, so 0.5 with a sound volume of 0.8
        // gives 0.4.
        audioSources[gameObject].volume = soundVolume * GetSoundVolume();
    }

    public void SetGameObjectSoundPitch(GameObject gameObject, float pitch)
    {
        if (!audioSources.ContainsKey(gameObject))
            return;

        audioSources[gameObject].pitch = pitch;
    }


    public void PlayGameObjectSound (GameObject gameObject, String soundName, bool loop = false)
    {
        if (soundName == string.Empty)
        {
            return;
        }

        if (!sounds.ContainsKey(soundName))
        {
            Debug.LogWarning("Sound '" + soundName + "' not found.");
            return;
        }

        if (!audioSources.ContainsKey(gameObject))
        {
            // base.gameObject is needed because the parameter hides the property, and the new
            // source is added to this controller's own object.
            audioSources[gameObject] = base.gameObject.AddComponent<AudioSource>();
            audioSources[gameObject].volume = GetSoundVolume();
        }
        audioSources[gameObject].loop = loop;
        // A looping request for the clip already playing is ignored, so the loop does not restart.
        if (loop && audioSources[gameObject].isPlaying && audioSources[gameObject].clip == sounds[soundName])
        {
            return;
        }
        audioSources[gameObject].Stop();
        audioSources[gameObject].clip = sounds[soundName];
        audioSources[gameObject].Play();
    }
    
    public void StopGameObjectSound (GameObject gameObject)
    {
        if (audioSources.ContainsKey(gameObject))
        {
            audioSources[gameObject].Stop();
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (continuousBackgroundMusic)
        {
            lastMusicTime = musicAudioSource.time;
        }
    }

    protected void PlayNextMusicTrack()
    {
        // Removes any pending call, so only one track change stays scheduled.
        CancelInvoke("PlayNextMusicTrack");

        musicAudioSource.clip = musicTracks[currentMusicTrack];
        // Seeks to the saved time only when nothing is playing, which resumes continuous music on
        // a fresh source.
        if (!musicAudioSource.isPlaying)
            musicAudioSource.time = lastMusicTime;
        musicAudioSource.loop = true;
        musicAudioSource.Play();
        SetMusicVolume(GetMusicVolume());

        // Schedules the next track after the remaining time: a 120 s clip at 30 s switches after
        // 90 s.
        Invoke("PlayNextMusicTrack", musicAudioSource.clip.length - musicAudioSource.time);
        // The index wraps to 0 after the last track.
        currentMusicTrack++;
        if (currentMusicTrack >= musicTracks.Count)
        {
            currentMusicTrack = 0;
        }
    }
}
