/*
 * Gathers its child bar elements in order at Start. Each UpdateProgressBar(index) call fills
 * element index-1, shrinks the one before it back to normal size, and marks the new one missed if
 * a collectable despawned since the last call. Instance searches by tag on every access.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProgressBarController : MonoBehaviour
{
    [SerializeField]
    private ObjectDespawner collectableDespawner;
    private List<ProgressBarElementController> progressBarElements;
    private bool isMissed;
    private const string _tag = "CollectibleCubeBar";

    public static ProgressBarController Instance {
        get { return GameObject.FindWithTag(_tag).GetComponent<ProgressBarController>(); }
    }

    private void Start()
    {
        progressBarElements = new List<ProgressBarElementController>();

        int childCount = transform.childCount;

        for (int i = 0; i < childCount; i++)
        {
            progressBarElements.Add(transform.GetChild(i).GetComponent<ProgressBarElementController>());
        }

        // The flag stays set until the next update uses it. Several despawns in between still mark
        // only one element.
        collectableDespawner.Despawned += delegate
        {
            isMissed = true;
        };
    }

    public void UpdateProgressBar(int index)
    {
        // The index counts from 1. For example, index 3 resets child 1 and fills child 2. Index 1
        // has no previous element, and index 0 would go out of range.
        if (index >= 2)
        {
            progressBarElements[index - 2].ResetScale();
        }

        if (isMissed)
        {
            progressBarElements[index - 1].SetToMissed();
            isMissed = false;
        }

        progressBarElements[index - 1].Toggle();
    }
}
