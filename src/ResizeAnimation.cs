/*
 * Pulses a RectTransform's scale forever between minSize and maxSize along a sine wave, starting
 * in Start unless playOnAwake is off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResizeAnimation : MonoBehaviour
{
    private RectTransform trans;

    [SerializeField]
    private float animationSpeed = 4;

    [SerializeField]
    private float minSize = 0.8f;

    [SerializeField]
    private float maxSize = 1.2f;

    [SerializeField]
    private bool playOnAwake = true;


    private void Start()
    {
        if (playOnAwake)
        {
            Play();
        }
    }

    private IEnumerator Animate()
    {
        trans = GetComponent<RectTransform>();

        float t = 0;

        while (true)
        {
            t += Time.deltaTime * animationSpeed;

            // The sine is mapped from −1..1 to 0..1; at speed 4 one full pulse takes 2π/4, about
            // 1.57 seconds, and it begins near the midpoint, 1.0 with the defaults.
            var lerp = Mathf.Lerp(minSize, maxSize, 0.5f * Mathf.Sin(t) + 0.5f);
            trans.localScale = new Vector3(lerp, lerp, lerp);
            yield return null;
        }
    }

    public void Play()
    {
        StartCoroutine(Animate());
    }
}
