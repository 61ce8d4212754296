/*
 * Plays the soundtrack as an intro clip followed by a looping clip, started on the first Fit after
 * music is enabled and faded out on Hit. Two static fields carry the next track and the
 * accumulated playtime across instances. Once two minutes of play pass, the next Hit swaps which
 * track plays next. Update also watches Time.timeScale, fading out and pausing at 0 and fading
 * back in at 1.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    // references
    [SerializeField] CollisionDetector collisionDetector;
    AudioSource introSource, loopSource;
    AudioController ac;

    // flags
    bool hasBeenPlayed;
    bool isPlaying, changeTrack, isPaused;

    // settings
    const float maxVolume = 1;
    const int fadeSpeed = 2;

    // ost
    const string cityLights = "City_", tilt = "Tilt_";
    const float maxPlaytime = 120; // 2 min
    static string nextTrack = tilt;
    static float playtime;

    AudioSource PlayingAudioSource
    {
        get
        {
            // While the intro's timeSamples is above 0 the intro counts as active; once it reads 0
            // the loop is treated as the playing source.
            return introSource.timeSamples > 0 ? introSource : loopSource;
        }
    }
    #region UNITY_FUNCTIONS
    void Start()
    {
        ac = AudioController.Instance;
        ac.MusicToggled += OnMusicToggled;
        if (!ac.IsMusicOn) return;

        Play();        
    }
    void OnDestroy()
    {
        ac.MusicToggled -= OnMusicToggled;
        if (introSource)
            introSource.Stop();
        if (loopSource)
            loopSource.Stop();
    }
    void Update()
    {
        if (isPlaying)
        {
            playtime += Time.deltaTime;
            if (playtime > maxPlaytime) changeTrack = true;
        }
        if (Time.timeScale == 0 && !isPaused)
        {
            Pause();
            isPaused = true;
        }
        else if (Time.timeScale == 1 && isPaused)
        {
            Resume();
            isPaused = false;
        }

    }
    #endregion
    void Play()
    {
        hasBeenPlayed = true;
        // fit subscription
        collisionDetector.Fit += OnFit;
        // hit subscription
        collisionDetector.Hit += Stop;
    }
    void OnFit()
    {
        // Unsubscribing means music starts only on the first Fit this instance handles.
        collisionDetector.Fit -= OnFit;

        introSource = ac.GetAudioSource(nextTrack + "Intro");
        loopSource = ac.GetAudioSource(nextTrack + "Loop");

        introSource.volume = 0;
        introSource.Play();
        StartCoroutine(ac.FadeMusic(introSource, 0, maxVolume, fadeSpeed));

        loopSource.loop = true;
        loopSource.volume = maxVolume;
        // The loop is scheduled on the DSP clock to start exactly as the intro ends, so the two
        // join without a gap.
        loopSource.PlayScheduled(AudioSettings.dspTime + introSource.clip.length);

        isPlaying = true;
    }
    void Stop()
    {
        if (!introSource || !loopSource) return;

        StopAllCoroutines();

        // If the intro is still playing, the pending scheduled loop is cancelled so only the intro
        // fades out.
        if (PlayingAudioSource != loopSource)
            loopSource.Stop();

        // Switching here only changes which track a later OnFit loads, not the one fading now.
        if (changeTrack)
            PlayNextTrack();

        StartCoroutine(ac.FadeMusic(PlayingAudioSource, PlayingAudioSource.volume, 0, fadeSpeed, PlayingAudioSource.Stop));

        isPlaying = false;
    }
    public void Pause()
    {
        if (!introSource || !loopSource) return;

        StopAllCoroutines();

        if (PlayingAudioSource != loopSource)
            loopSource.Stop();
        StartCoroutine(ac.FadeMusic(PlayingAudioSource, PlayingAudioSource.volume, 0, fadeSpeed, PlayingAudioSource.Pause));

        isPlaying = false;
    }
    public void Resume()
    {
        if (!introSource || !loopSource || !ac.IsMusicOn) return;

        StopAllCoroutines();

        // play from when paused
        StartCoroutine(ac.FadeMusic(PlayingAudioSource, 0, maxVolume, fadeSpeed));
        PlayingAudioSource.UnPause();
        if (PlayingAudioSource != loopSource)
            loopSource.PlayScheduled(AudioSettings.dspTime + introSource.clip.length - introSource.time);
        else if (!loopSource.isPlaying) loopSource.Play();

        isPlaying = true;
    }

    void OnMusicToggled(Toggle t)
    {
        if (t == Toggle.On && !hasBeenPlayed) Play();
    }
    void PlayNextTrack()
    {
        // Alternates between the two tracks and restarts the two-minute count.
        nextTrack = nextTrack == tilt ? cityLights : tilt;
        playtime = 0;
        changeTrack = false;
    }
}
