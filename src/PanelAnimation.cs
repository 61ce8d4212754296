/*
 * Pops a panel open when its object is enabled and shrinks it away on Disable, toggling a
 * PanelToggle backdrop at each start. Each run has two stages on unscaled time, so it still plays
 * while Time.timeScale is 0: grow to animationScale, then settle at twice the speed to full size
 * or to zero. Disable is ignored while a run is going; AnimationCompleted fires after every run,
 * and PanelClosing only before a closing run deactivates the object.
 */
using System.Collections;
using UnityEngine;
using System;

public class PanelAnimation : MonoBehaviour
{
    [SerializeField]
    private float animationScale = 1.1f;

    [SerializeField]
    private float animationSpeed = 4;

    [SerializeField]
    private GameObject icon;

    [SerializeField]
    private PanelToggle panel;

    private bool isAnimationRunning;
    
    public bool IsAnimationRunning
    {
        get
        {
            return isAnimationRunning;
        }
    }
    
    public event Action AnimationCompleted;
    
    private void OnEnable()
    {
        if (panel)
        {
            panel.Toggle();
        }

        StartCoroutine(Animate(0, animationScale, 1, false));
    }

    private IEnumerator Animate(float from1, float to1, float to2, bool disable)
    {
        isAnimationRunning = true;
        float scalePercentage = 0;

        if (icon && disable)
        {
            StartCoroutine(AnimateIcon());
        }
        
        // At animationSpeed 4 this stage takes roughly a quarter second, and Mathf.Lerp clamps the
        // final overshoot past 1.
        while (scalePercentage <= 1)
        {
            scalePercentage += Time.unscaledDeltaTime * animationSpeed;
            transform.localScale = Mathf.Lerp(from1, to1, scalePercentage) * Vector3.one;
            yield return null;
        }

        scalePercentage = 0;

        while (scalePercentage <= 1)
        {
            scalePercentage += Time.unscaledDeltaTime * animationSpeed * 2;
            transform.localScale = Mathf.Lerp(to1, to2, scalePercentage) * Vector3.one;
            yield return null;
        }

        OnAnimationCompleted();

        // The flag is cleared only after AnimationCompleted, so handlers still see the animation
        // as running.
        isAnimationRunning = false;

        if (disable)
        {
            OnPanelClosing();
            gameObject.SetActive(false);
        }
    }
    
    private IEnumerator AnimateIcon()
    {
        float percentage = 0;
        icon.SetActive(true);

        Transform trans = icon.transform;
        // The icon turns from 90 degrees about Z back to upright at speed 3, about a third of a
        // second, then hides.
        Quaternion targetRotation = Quaternion.AngleAxis(90f, Vector3.forward);
        
        while (percentage <= 1)
        {
            percentage += Time.unscaledDeltaTime * 3f;
            trans.rotation = Quaternion.Lerp(targetRotation, Quaternion.identity, percentage);
            yield return null;
        }
        
        icon.SetActive(false);
    }
    
    public void Disable()
    {
        if (isAnimationRunning)
        {
            return;
        }
        
        if (panel)
        {
            panel.Toggle();
        }

        StartCoroutine(Animate(1, animationScale, 0, true));        
    }

    private void OnAnimationCompleted()
    {
        AnimationCompleted?.Invoke();
    }

    public event Action PanelClosing;
    
    private void OnPanelClosing()
    {
        PanelClosing?.Invoke();
    }
}
