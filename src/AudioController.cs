/*
 * Keeps one persistent audio manager that lazily creates an AudioSource per named clip on its own
 * GameObject, plays sounds only while the saved sound setting is on, and keeps the music and sound
 * on/off settings in PlayerPrefs. Toggling a setting saves it, updates the matching property and
 * raises the matching event so listeners can react. FadeMusic is a coroutine that callers must
 * start themselves.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] clips;

    public event Action<Toggle> MusicToggled;
    public event Action<Toggle> SoundToggled;

    private const string isMusicOnKey = "isMusicOn";
    private const string isSoundOnKey = "isSoundOn";

    public bool IsMusicOn { get; private set; }
    public bool IsSoundOn { get; private set; }

    /// <summary>
    /// Set by the first instance to wake; any later copy destroys itself.
    /// </summary>
    private static AudioController instance;
    public static AudioController Instance { get { return instance; } }
    private Dictionary<string, AudioSource> audioSources = new Dictionary<string, AudioSource>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            // Returning stops the duplicate from reading prefs or being marked persistent.
            return;
        }

        DontDestroyOnLoad(gameObject);
        // A missing key defaults to 1, so both settings start on.
        IsMusicOn = PlayerPrefs.GetInt(isMusicOnKey, 1) == 0 ? false : true;
        IsSoundOn = PlayerPrefs.GetInt(isSoundOnKey, 1) == 0 ? false : true;
    }

    /// <summary>
    /// Returns the cached source for a name or builds one, so loop, volume and pitch set by one
    /// caller carry over to the next caller of the same clip.
    /// </summary>
    public AudioSource GetAudioSource(string clipName)
    {
        if(audioSources.ContainsKey(clipName))
        {
            return audioSources[clipName];
        }

        // First throws InvalidOperationException when no clip has that name.
        var clip = clips.First(c => c.name == clipName);
        clip.LoadAudioData(); //Preload the audio clip to avoid a delay
        AudioSource aSource = gameObject.AddComponent<AudioSource>();
        aSource.clip = clip;
        aSource.loop = false;
        aSource.playOnAwake = false;

        audioSources.Add(clipName, aSource);
        return aSource;
    }

    public void PlaySound(string clipName)
    {
        if (!IsSoundOn)
            return;

        AudioSource aSource = GetAudioSource(clipName);
        aSource.Play();
    }

    public void PlaySound(string clipName, float volume)
    {
        // Uses a pitch offset of 0.2, so the pitch lands between 1.0 and 1.2.
        PlaySound(clipName, volume, 0.2f);
    }

    public void PlaySound(string clipName, float volume, float pitchOffset)
    {
        if (!IsSoundOn)
            return;

        AudioSource aSource = GetAudioSource(clipName);

        aSource.volume = volume;
        aSource.pitch = 1.0f + (pitchOffset * UnityEngine.Random.value);
        aSource.Play();
    }

    public void ToggleSound(Toggle t)
    {
        // Any Toggle value other than Off is stored and treated as on.
        PlayerPrefs.SetInt(isSoundOnKey, t == Toggle.Off ? 0 : 1);
        IsSoundOn = t == Toggle.Off ? false : true;
        OnSoundToggled(t);
    }

    public void ToggleMusic(Toggle t)
    {
        PlayerPrefs.SetInt(isMusicOnKey, t == Toggle.Off ? 0 : 1);
        IsMusicOn = t == Toggle.Off ? false : true;
        OnMusicToggled(t);
    }

    public IEnumerator FadeMusic(AudioSource aSource, float from, float to, float fadeSpeed, Action action = null)
    {
        float t = 0f;
        while(t <= 1f)
        {
            // With fadeSpeed 2 the fade takes about half a second of unscaled time, so it also
            // runs while the game is paused; Lerp clamps t, so the last step sets the volume to
            // exactly 'to'.
            t += Time.unscaledDeltaTime * fadeSpeed;

            aSource.volume = Mathf.Lerp(from, to, t);

            yield return null;
        }

        if (action != null)
            action();
    }

    private void OnMusicToggled(Toggle t)
    {
        if (MusicToggled != null)
            MusicToggled(t);
    }

    private void OnSoundToggled(Toggle t)
    {
        if (SoundToggled != null)
            SoundToggled(t);
    }
}
