/*
 * Flips an Image on or off each time Toggle is called, starting from its current enabled state.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Image))]
public class PanelToggle : MonoBehaviour
{
    private Image img;
    
    private void Awake()
    {
        img = GetComponent<Image>();
    }

    public void Toggle()
    {
        img.enabled = !img.enabled;
    }
}
