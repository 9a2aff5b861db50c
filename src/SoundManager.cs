/*
 * Singleton audio player that persists across scenes. It plays each sound effect on a temporary
 * child AudioSource that is destroyed on a timer. It tracks those sources so it can pause, resume
 * or stop them. It keeps a music source in line with the preferences. Update does this each frame
 * by polling the game's pause flag and the audio settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public NamedSound[] namedSoundClips;

    public AudioSource musicSource;

    /// <summary>
    /// Keys are lowercased names, so lookups ignore case. Two entries whose names differ only in
    /// case make Add throw in Awake.
    /// </summary>
    private Dictionary<string, NamedSound> namedSoundClipsDict = new Dictionary<string, NamedSound>();
    private List<AudioSource> activeSounds = new List<AudioSource>();
    /// <summary>
    /// True marks a source paused by PauseCurrentSounds, so that only those are resumed.
    /// </summary>
    private Dictionary<AudioSource, bool> pauseStates = new Dictionary<AudioSource, bool>();

    private static SoundManager instance = null;

    // Use this for initialization
    void Awake()
    {        
        // The first instance registers and survives scene loads. Any later copy, for example one
        // in a reloaded scene, destroys itself at once.
        if (instance == null)
        {            
            instance = this;
            DontDestroyOnLoad(this.transform.gameObject);

            if (namedSoundClips != null)
            {
                foreach (NamedSound namedSound in namedSoundClips)
                {
                    namedSoundClipsDict.Add(namedSound.name.ToLower(), namedSound);
                }
            }

            if (PreferenceHelper.MusicEnabled && musicSource != null)
            {
                if (!musicSource.isPlaying)
                {
                    this.PlayMusic();
                }
            }
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }

    }

    public static SoundManager GetInstance()
    {
        if (instance == null)
        {
            // A manager created here has no named clips or music source, so named sounds resolve
            // to null and the music branches are skipped.
            GameObject go = new GameObject("SoundManager");

            go.AddComponent<SoundManager>();            

            instance = go.GetComponent<SoundManager>();
        }

        return instance;
    }

    public AudioClip PlaySound(AudioClip clip)
    {
        AudioClip soundClip = this.PlayClip(clip, false, false, 0);
        return soundClip;
    }

    public AudioClip PlayNameSound(string name)
    {
        AudioClip soundClip = GetNamedClip(name);
        soundClip = this.PlayClip(soundClip, false, false, 0);
        return soundClip;
    }

    /// <summary>
    /// Returns the clip even when nothing plays: when it is null or sound effects are disabled.
    /// </summary>
    private AudioClip PlayClip(AudioClip clip, bool backwards, bool looped, float loopTime)
    {
        if(clip != null && PreferenceHelper.SfxEnabled)
        {
            GameObject soundGameObject = new GameObject("TempAudio");
            soundGameObject.transform.position = Vector2.zero;
            soundGameObject.transform.SetParent(this.gameObject.transform);
            AudioSource source = soundGameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = PreferenceHelper.SfxVol;

            if (backwards)
            {
                // Starting at the last sample with pitch -1 plays the clip in reverse.
                source.timeSamples = source.clip.samples - 1;
                source.pitch = -1;
            }

            source.loop = looped;
            source.Play();

            activeSounds.Add(source);

            // Loops live for loopTime seconds. One-shot sounds live for the clip length, with at
            // least one second, so a 0.3 s clip is destroyed after 1 s.
            if (source.loop)
            {
                Destroy(soundGameObject, loopTime);
            }
            else
            {
                if (clip.length < 1)
                {
                    Destroy(soundGameObject, 1);
                }
                else
                {
                    Destroy(soundGameObject, clip.length);
                }
            }
        }

        return clip;
    }

    public AudioClip PlaySoundBackwards(AudioClip clip)
    {
        AudioClip soundClip = this.PlayClip(clip, true, false, 0);
        return soundClip;
    }

    public AudioClip PlaySoundBackwards(string name)
    {
        AudioClip soundClip = GetNamedClip(name);
        soundClip = this.PlayClip(soundClip, true, false, 0);
        return soundClip;
    }

    public AudioClip PlaySound(AudioClip clip, float loopTime)
    {
        AudioClip soundClip = this.PlayClip(clip, false, true, loopTime);
        return soundClip;
    }

    public AudioClip PlayNameSound(string name, float loopTime)
    {
        AudioClip soundClip = GetNamedClip(name);
        soundClip = this.PlayClip(soundClip, false, true, loopTime);
        return soundClip;
    }

    public void PlayQuedSounds(string[] soundNames)
    {
        List<AudioClip> audioClips = new List<AudioClip>();
        foreach(string n in soundNames)
        {
            AudioClip audioClip = GetNamedClip(n);
            audioClips.Add(audioClip);
        }
        
        PlayQuedSounds(audioClips.ToArray());
    }

    /// <summary>
    /// Delays add up, so clips of 0.5, 1.2 and 0.8 s start at 0, 0.5 and 1.7 s. Null clips, such as
    /// unknown names, are skipped and add no delay.
    /// </summary>
    public void PlayQuedSounds(AudioClip[] soundClips)
    {        
        float delay = 0;

        foreach (AudioClip clip in soundClips)
        {
            if(clip != null)
            {
                StartCoroutine(DelayedSound(clip, delay));
                delay += clip.length;
            }
        }
    }

    IEnumerator DelayedSound(AudioClip clip, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Sound effects being enabled is checked when the delay ends, not when the sound is
        // queued.
        PlayClip(clip, false, false, 0);
    }

    AudioClip GetNamedClip(string name)
    {
        AudioClip ac = null;

        // Picks one of the entry's clips at random. Range excludes its upper bound, and an entry
        // with an empty clips array makes the index throw.
        if (namedSoundClipsDict.ContainsKey(name.ToLower()))
        {
            int size = namedSoundClipsDict[name.ToLower()].clips.Length;
            ac = namedSoundClipsDict[name.ToLower()].clips[UnityEngine.Random.Range(0, size)];
        }

        return ac;
    }

    public AudioClip PlayDelayedNamedSound(string name, float delay)
    {
        AudioClip ac = GetNamedClip(name);
        
        StartCoroutine(DelayedSound(ac, delay));

        return ac;
    }

    public AudioClip PlayDelayedSound(AudioClip clip, float delay)
    {
        StartCoroutine(DelayedSound(clip, delay));

        return clip;
    }

    void Update()
    {
        // Needs a GameController with a game status in every scene where this object lives.
        if (GameController.GetGameController().GetGameStatus().isPaused)
        {
            PauseCurrentSounds();
        }
        else
        {
            ResumeCurrentSounds();
        }

        for (int i = 0; i < activeSounds.Count; i++)
        {                                    
            // Destroyed sources compare equal to null. After a removal, i is stepped back so the
            // element that shifted into slot i is checked too.
            if(activeSounds[i] == null)
            {                
                pauseStates.Remove(activeSounds[i]);
                activeSounds.RemoveAt(i);
                i--;
            }                      
        }

        if (!PreferenceHelper.SfxEnabled)
        {
            StopCurrentSounds();
        }

        // Music that stops for any reason is restarted while music is enabled, and disabling music
        // pauses it instead of stopping it.
        if (PreferenceHelper.MusicEnabled && musicSource != null)
        {
            if (!musicSource.isPlaying)
            {
                this.PlayMusic();
            }
        }
        else if (!PreferenceHelper.MusicEnabled && musicSource != null)
        {
            if (musicSource.isPlaying)
            {
                this.PauseMusic();
            }
        }
    }

    public void PauseCurrentSounds()
    {                
        foreach (AudioSource source in activeSounds)
        {
            if (source != null)
            {
                // Only sources playing at that moment are marked, so sounds that have already
                // finished are not restarted by ResumeCurrentSounds.
                if(source.isPlaying)
                {
                    source.Pause();
                    if(!pauseStates.ContainsKey(source))
                    {
                        pauseStates.Add(source, true);
                    }
                    else
                    {
                        pauseStates[source] = true;
                    }
                }
            }
        }
    }

    public void ResumeCurrentSounds()
    {                
        foreach (AudioSource source in activeSounds)
        {
            if (source != null)
            {
                // Update calls this on every frame without a pause, so it does nothing unless
                // PauseCurrentSounds marked something.
                if (pauseStates.ContainsKey(source) && pauseStates[source])
                {
                    source.Play();
                    pauseStates[source] = false;
                }
            }
        }
    }

    public void StopCurrentSounds()
    {
        for (int i = 0; i < activeSounds.Count; i++)
        {
            if (activeSounds[i] != null)
            {
                activeSounds[i].Stop();
                Destroy(activeSounds[i].gameObject);
            }
        }

        // Clearing both collections drops all pause marks together with the sources.
        activeSounds.Clear();
        pauseStates.Clear();
    }

    /// <summary>
    /// Requires musicSource to be assigned.
    /// </summary>
    public void UpdateMusicVol()
    {
        musicSource.volume = PreferenceHelper.MusicVol;
    }

    void PlayMusic()
    {
        UpdateMusicVol();
        musicSource.Play();
    }

    void PauseMusic()
    {
        musicSource.Pause();
    }
}
