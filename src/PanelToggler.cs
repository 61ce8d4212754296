/*
 * Opens a panel by activating its object, which makes its PanelAnimation play from OnEnable, and
 * closes it through PanelAnimation.Disable, with a sound for each. Both calls are ignored while an
 * animation is running.
 */
using UnityEngine;

public class PanelToggler : MonoBehaviour
{
    [SerializeField]
    private GameObject panel;

    private PanelAnimation panelAnimation;

    private void Start()
    {
        panelAnimation = panel.GetComponent<PanelAnimation>();
    }
    
    public void OpenPanel()
    {
        if (panelAnimation.IsAnimationRunning)
        {
            return;
        }
        
        panel.SetActive(true);
        AudioController.Instance.PlaySound("Panel");
    }

    public void ClosePanel()
    {
        if (panelAnimation.IsAnimationRunning)
        {
            return;
        }
        
        panelAnimation.Disable();
        AudioController.Instance.PlaySound("Back");
    }
}
