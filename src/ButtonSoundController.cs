/*
 * Forwards a clip name to AudioController, which respects its sound setting.
 */
using UnityEngine;

public class ButtonSoundController : MonoBehaviour
{
    public void PlaySound(string clip)
    {
        AudioController.Instance.PlaySound(clip);
    }
}
