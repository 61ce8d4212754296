using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// This class controls the visibility of obstacles
/// If the obstacle's z position is far behind then the camera then this will tell the obstacle to change its shape
/// </summary>
public class ObstaclesVisibilityController : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private int visibilityThreshold;
    private Transform mainCamera;
    private Renderer bodyRenderer;
    private bool isVisible;
    private const string _tag = "Obstacles";
    private const float repeatFrequency = 0.2f;
    private WaitForSeconds delay = new WaitForSeconds(repeatFrequency);

    /// <summary>
    /// This event will be called when the obstacle is no longer visible
    /// </summary>
    public event Action NoLongerVisible;

    /// <summary>
    /// The singleton instance for this class
    /// </summary>
    public static ObstaclesVisibilityController Instance => GameObject.FindWithTag(_tag).GetComponent<ObstaclesVisibilityController>();

    /// <summary>
    /// Provides information about level complete
    /// </summary>
    public bool IsLevelCompleted { get; set; }

    private void Start()
    {
        mainCamera = Camera.main.transform;
        isVisible = false;
        bodyRenderer = GetComponentInChildren<Renderer>(true);
        StartCoroutine(CheckVisibility());
    }

    /// <summary>
    /// This method checks the visibility after every repeat frequency seconds
    /// </summary>
    private IEnumerator CheckVisibility()
    {
        while (true)
        {
            // Once the wall is drawn on screen it stays flagged until it falls visibilityThreshold
            // units behind the camera. The flag is then cleared so the event fires once per pass.
            if (bodyRenderer.isVisible)
            {
                isVisible = true;
            }
            if (isVisible)
            {
                if (mainCamera.position.z - transform.position.z > visibilityThreshold)
                {
                    isVisible = false;
                    // After the level is complete, passed walls are turned off instead of
                    // recycled.
                    if (IsLevelCompleted)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        OnNoLongerVisible();
                    }
                }
            }
            yield return delay;
        }
    }

    private void OnNoLongerVisible()
    {
        NoLongerVisible?.Invoke();
    }

}
