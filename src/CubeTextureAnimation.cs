/*
 * Plays a shrink-and-turn animation on this object whenever CustomizationController raises
 * TextureChanged, and raises AnimationCompleted at the smallest point. A change that arrives while
 * a run is in progress sets a flag so one more run starts when the current one ends. Any number of
 * such changes collapse into that single rerun.
 */
using System;
using System.Collections;
using UnityEngine;

public class CubeTextureAnimation : MonoBehaviour
{
    [SerializeField]
    private CustomizationController customizationController;

    private const float scaleAnimationSpeed = 4.0f;
    public event Action AnimationCompleted;

    private bool isCoroutineRunning;
    private bool startNewCoroutine;

    void Awake()
    {
        customizationController.TextureChanged += (s, t) =>
        {
            if (isCoroutineRunning)
                startNewCoroutine = true;
            else
            {
                startNewCoroutine = false;
                StartCoroutine(Animate());
            }
        };
    }

    IEnumerator Animate()
    {
        isCoroutineRunning = true;
        AudioController.Instance.PlaySound("UI Cube");
        float scalePercentage = 0f;

        var targetScale = Vector3.one * 0.6f;
        var targetRotation = Quaternion.AngleAxis(180, Vector3.up);

        while (scalePercentage <= 1f)
        {
            // At speed 4 each phase lasts about a quarter second; at 60 fps each step is roughly
            // 0.067. Lerp clamps t, so the last step's overshoot past 1 lands exactly on the
            // endpoint.
            scalePercentage += Time.deltaTime * scaleAnimationSpeed;
            transform.localScale = Vector3.Lerp(Vector3.one, targetScale, scalePercentage);
            transform.localRotation = Quaternion.Lerp(targetRotation, Quaternion.identity, scalePercentage);
            yield return null;
        }

        OnAnimationCompleted();
        
        while (scalePercentage >= 0f)
        {
            scalePercentage -= Time.deltaTime * scaleAnimationSpeed;
            transform.localScale = Vector3.Lerp(Vector3.one, targetScale, scalePercentage);
            // The endpoints are swapped from the first loop, so as the percentage falls back
            // toward 0 the rotation returns to identity.
            transform.localRotation = Quaternion.Lerp(Quaternion.identity, targetRotation, scalePercentage);
            yield return null;
        }

        isCoroutineRunning = false;
        if (startNewCoroutine)
        {
            startNewCoroutine = false;
            StartCoroutine(Animate());
        }
    }

    private void OnAnimationCompleted()
    {
        var handler = AnimationCompleted;
        if (handler != null) handler();
    }
}
