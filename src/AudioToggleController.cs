/*
 * Flips the stored music or sound setting through AudioController, passing Off when it is on and
 * On when it is off.
 */
using UnityEngine;

public class AudioToggleController : MonoBehaviour
{
    public void ToggleMusic()
    {
        if (AudioController.Instance.IsMusicOn)
            AudioController.Instance.ToggleMusic(Toggle.Off);
        else
            AudioController.Instance.ToggleMusic(Toggle.On);
    }

    public void ToggleSound()
    {
        if (AudioController.Instance.IsSoundOn)
            AudioController.Instance.ToggleSound(Toggle.Off);
        else
            AudioController.Instance.ToggleSound(Toggle.On);
    }
}
