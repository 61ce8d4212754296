/*
 * Wires this player part's sound effects once sound is on. These are a random one of two
 * shape-change sounds, click sounds chosen by the serialized flags and components, and the Fit and
 * Hit sounds from the parent collision detector. If sound starts off, the wiring waits until the
 * sound toggle turns on.
 */
using UnityEngine;
using System;

public class PlayerSfx : MonoBehaviour
{
    // settings
    const float maxVolume = 0.5f;

    [SerializeField] bool isSwitch, isSwap;

    AudioController audioController;
    bool isSoundPlaying;
    #region UNITY_FUNCTIONS
    void Start()
    {
        audioController = AudioController.Instance;
        audioController.SoundToggled += OnSoundToggled;
        if (!audioController.IsSoundOn) return;
        PlaySound();
    }
    void OnDestroy()
    {
        audioController.SoundToggled -= OnSoundToggled;
    }
    void AddOnClickAudio(string clip)
    {
        GetComponentInParent<PlayerController>().Click += ()
        =>
        {
            // Each call adds another Click handler, so one click can play several sounds when more
            // than one flag or component applies.
            audioController.PlaySound(clip, maxVolume);
        };
    }
    #endregion
    void PlaySound()
    {
        isSoundPlaying = true;
        // shape generated subscription
        if (GetComponent<PlayerShapeChanger>())
        {
            GetComponent<PlayerShapeGenerator>().ShapeCreated += ()
            =>
            {
                // Integer Range(0, 2) gives 0 or 1, an even pick between the two clips.
                int soundIndex = UnityEngine.Random.Range(0, 2);
                if (soundIndex == 0)
                    audioController.PlaySound("Change Shape", maxVolume, 0.05f);
                else
                    audioController.PlaySound("Change Shape 2", maxVolume, 0.05f);
            };
        }

        if (isSwitch) AddOnClickAudio("Switch");
        if (isSwap) AddOnClickAudio("Swap");
        if (GetComponent<PlayerRotator>()) AddOnClickAudio("Rotation");

        CollisionDetector collisionDetector = GetComponentInParent<CollisionDetector>();
        // fit subscription
        collisionDetector.Fit += ()
        =>
        {
            audioController.PlaySound("Fit");
        };
        // hit subscription
        collisionDetector.Hit += ()
        =>
        {
            audioController.PlaySound("Hit");
        };
    }
    void OnSoundToggled(Toggle t)
    {
        // isSoundPlaying stops a later toggle from subscribing every handler a second time.
        if (t == Toggle.On && !isSoundPlaying) PlaySound();
    }
    void ReverseClip(AudioSource aSource)
    {
        // flip
        if (aSource.pitch == 1)
        {
            aSource.timeSamples = aSource.clip.samples - 1;
            aSource.pitch = -1;
        }
        else
        {
            aSource.timeSamples = 0;
            aSource.pitch = 1;
        }
    }
    void AlternatingClips(AudioSource aSource, AudioClip[] clips)
    {
        if (aSource.clip == clips[0])
        {
            aSource.clip = clips[1];
        }
        else
        {
            aSource.clip = clips[0];
        }

        aSource.Play();
    }
}
