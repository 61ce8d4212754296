/*
 * Sets the camera's field of view from the screen shape: 60 when width is at least height (square
 * screens count as landscape), or the serialized portrait value when the screen is taller. It
 * checks at Start and again whenever the RectTransform's dimensions change.
 */
using UnityEngine;

public class DeviceOrientationController : MonoBehaviour
{
    [SerializeField]
    private Camera mainCamera;
    [SerializeField]
    private int portraitFOV = 88;
    private int landscapeFOV = 60;

    private void Start()
    {
        if (Screen.width >= Screen.height)
            UseLandscapeMode();
        else
            UsePortraitMode();
    }

    private void OnRectTransformDimensionsChange()
    {
        if (!mainCamera)
            return;

        if (Screen.width >= Screen.height)
            UseLandscapeMode();
        else
            UsePortraitMode();
    }

    private void UsePortraitMode()
    {
        mainCamera.fieldOfView = portraitFOV;
    }

    private void UseLandscapeMode()
    {
        mainCamera.fieldOfView = landscapeFOV;
    }
}
