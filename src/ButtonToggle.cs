using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns off the button on this object or its children once its action is used up.
/// </summary>
public class ButtonToggle : MonoBehaviour
{
    public void Disable()
    {
        GetComponentInChildren<Button>().interactable = false;
    }
}
