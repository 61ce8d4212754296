/*
 * Plays the looping Menu clip and fades it out or in when music is toggled, through
 * AudioController's events.
 */
using UnityEngine;

public class MenuMusicController : MonoBehaviour
{
    [SerializeField]
    private SceneTransition sceneTransition;

    private AudioController ac;
    private const int fadeSpeed = 2;
    /// <summary>
    /// These flags are static, so they survive scene reloads and a new instance does not restart
    /// music that is already playing.
    /// </summary>
    private static bool isPlaying;
    private static bool isPaused;

    private void Start()
    {
        ac = AudioController.Instance;
        ac.MusicToggled += OnMusicToggled;

        if (ac.IsMusicOn)
            PlayMusic();
    }

    private void OnDestroy()
    {
        ac.MusicToggled -= OnMusicToggled;
    }

    private void PlayMusic()
    {
        if (isPlaying)
            return;

        AudioSource aSource = ac.GetAudioSource("Menu");
        aSource.loop = true;
        aSource.volume = 1.0f;
        aSource.Play();
        isPlaying = true;
    }

    public void StopMusic()
    {
        if (!ac.IsMusicOn)
            return;

        isPlaying = false;

        AudioSource aSource = ac.GetAudioSource("Menu");
        // Fades to silence and then stops; the scene-load handler also stops it.
        StartCoroutine(ac.FadeMusic(aSource, 1.0f, 0.0f, fadeSpeed, aSource.Stop));

        sceneTransition.SceneLoadCompleted += () =>
        {
            aSource.Stop();
        };
    }

    private void OnMusicToggled(Toggle t)
    {
        var aSource = ac.GetAudioSource("Menu");

        if (t == Toggle.Off)
        {
            // Cancels any running fade so two fades do not fight over the volume.
            StopAllCoroutines();

            StartCoroutine(ac.FadeMusic(aSource, 1.0f, 0.0f, fadeSpeed, aSource.Pause));
            isPlaying = false;
            isPaused = true;
        }
        else
        {
            StopAllCoroutines();
            aSource.volume = 0.0f;

            StartCoroutine(ac.FadeMusic(aSource, 0.0f, 1.0f, fadeSpeed, OnFadeInCompleted));

            aSource.UnPause();
        }
    }

    void OnFadeInCompleted()
    {
        // If music was never started because it was off at launch, it is started now; otherwise
        // the paused clip has already resumed and only the flags reset.
        if (!isPaused)
            PlayMusic();
        else
        {
            isPlaying = true;
            isPaused = false;
        }
    }
}
