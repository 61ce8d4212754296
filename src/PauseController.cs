/*
 * Freezes time at once on Pause, and restores it on Resume only after the panel's closing
 * animation completes.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    [SerializeField]
    private PanelAnimation pausePanel;
    private PanelAnimation panelAnimation;

    private void Start()
    {
        panelAnimation = pausePanel.GetComponent<PanelAnimation>();
    }

    public void Pause()
    {
        AudioController.Instance.PlaySound("Panel");
        pausePanel.gameObject.SetActive(true);
        // Removing the handler added by Resume keeps this opening animation's completion from
        // setting the time scale back to 1.
        panelAnimation.AnimationCompleted -= ResumeTime;
        Time.timeScale = 0;
    }

    public void Resume()
    {
        AudioController.Instance.PlaySound("Select");
        panelAnimation.Disable();
        panelAnimation.AnimationCompleted += ResumeTime;

    }

    private void ResumeTime()
    {
        Time.timeScale = 1;
    }
}
