using System.Collections;
using UnityEngine;

/// <summary>
/// This class plays the appear animation of obstacles, collectibles and coins
/// </summary>
public class SpawnAnimation : MonoBehaviour
{
    private const float animationSpeed = 4;
    private Vector3 originalScale;

    private void Awake()
    {
        originalScale = transform.localScale;
    }

    /// <summary>
    /// Grows the object from nothing to its own size
    /// </summary>
    public void Animate()
    {
        StartCoroutine(Grow());
    }

    private IEnumerator Grow()
    {
        // At speed 4 the object reaches full size in a quarter of a second, easing out.
        float t = 0;
        while (t < 1)
        {
            t = Mathf.Clamp01(t + Time.deltaTime * animationSpeed);
            transform.localScale = originalScale * MyFunction.MyLerp(t);
            yield return null;
        }
    }
}
