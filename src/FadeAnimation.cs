/*
 * Scales and fades a UI Graphic between serialized min and max values, forward with Play or
 * backward with PlayReverse. Awake records the starting scale and color, and OnEnable restores
 * them before an optional replay, so a re-enabled object starts from its inspector look.
 * Non-repeating runs raise AnimationCompleted when they finish; repeating runs loop forever and
 * never raise it.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using System;

public class FadeAnimation : MonoBehaviour
{
    [SerializeField]
    private float animationSpeed = 1;

    [SerializeField]
    private float minSize = 1;

    [SerializeField]
    private float maxSize = 2.5f;

    [SerializeField]
    private float minAlpha;

    [SerializeField]
    private float maxAlpha = 1;

    [SerializeField]
    private bool repeat;

    [SerializeField]
    private bool playOnEnable;

    [SerializeField]
    private bool playOnAwake = true;

    private Graphic graphic;
    private Vector3 originalSize;
    private Color originalColor;

    public event Action AnimationCompleted;
    
    private void Awake()
    {
        graphic = GetComponent<Graphic>();
        originalSize = transform.localScale;
        originalColor = graphic.color;
    }

    private void Start()
    {
        if (playOnAwake)
        {
            Play();
        }
    }

    private void OnEnable()
    {
        ResetToOriginal();
        
        if (playOnEnable)
        {
            Play();
        }
    }

    private void ResetToOriginal()
    {
        transform.localScale = originalSize;
        graphic.color = originalColor;
    }
    
    public void Play()
    {
        StartCoroutine(Animate(minSize, maxSize, minAlpha, maxAlpha));
    }

    public void PlayReverse()
    {
        StartCoroutine(Animate(maxSize, minSize, maxAlpha, minAlpha));
    }

    private IEnumerator Animate(float minSize, float maxSize, float minAlpha, float maxAlpha)
    {
        float t = 0;
        
        // With repeat set the loop never exits; otherwise it runs until t passes 1, about one
        // second at animationSpeed 1, with Mathf.Lerp clamping the overshoot on the last frame to
        // the end values.
        while (t <= 1 || repeat)
        {
            t += Time.deltaTime * animationSpeed;

            var sizeLerp = Mathf.Lerp(minSize, maxSize, t);
            transform.localScale = new Vector3(sizeLerp, sizeLerp, sizeLerp);

            var alphaLerp = Mathf.Lerp(minAlpha, maxAlpha, t);               
            // Only alpha changes, so the graphic keeps its own RGB while fading.
            graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alphaLerp);
            
            // Wrapping t to 0 restarts each cycle from the start values, a jump rather than a
            // ping-pong.
            if (t >= 1 && repeat)
            {
                t = 0;
            }

			yield return null;
        }

        OnAnimationCompleted();
    }

    private void OnAnimationCompleted()
    {
        AnimationCompleted?.Invoke();
    }
}
