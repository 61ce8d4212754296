/*
 * One slot of the progress bar. Toggle swaps the empty image for the full one, widens it by 5, and
 * animates its height up from -40. ResetScale restores the size captured at Start, and SetToMissed
 * recolors the image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarElementController : MonoBehaviour
{
    [SerializeField]
    private GameObject full;
    [SerializeField]
    private GameObject empty;
    [SerializeField]
    private Image image;
    private RectTransform rect;
    private Vector2 originalScale;

    private void Start()
    {
        rect = full.GetComponent<RectTransform>();
        originalScale = rect.sizeDelta;
    }

    public void Toggle()
    {
        empty.SetActive(false);
        full.SetActive(true);

        rect.sizeDelta = originalScale + Vector2.one * 5;
        StartCoroutine(Animate());
    }

    private IEnumerator Animate()
    {
        Vector2 original = rect.sizeDelta;
        int target = -40;
        float t = 0;

        while (t <= 1)
        {
            // t rises by 2 per second, so the animation lasts about half a second. Sine eases it
            // out, so height grows fast at first and slows near the top.
            t += Time.deltaTime * 2;
            rect.sizeDelta = new Vector2(original.x, Mathf.Lerp(target, original.y, Mathf.Sin(t * Mathf.PI * 0.5f)));
            yield return null;
        }
    }

    public void ResetScale()
    {
        rect.sizeDelta = originalScale;
    }

    public void SetToMissed()
    {
        image.color = MaterialPool.GetColor(MyColors.LightOrange);
    }
}
