/*
 * Drives a tutorial pointer through its CanvasGroup and RectTransform after a one-second delay:
 * SwipeUp and SwipeLeft loop a move-and-fade forever, while FadeIn only fades it in once.
 */
using System.Collections;
using UnityEngine;

public class PointerAnimation : MonoBehaviour
{
    private const float swipeSpeed = 0.5f;
    private const float fadeSpeed = 2;
    private const float swipeDistance = 210;
    private const float delay = 1;

    private IEnumerator AnimateSwipe(int x, int y)
    {
        yield return new WaitForSeconds(delay);

        float t = 0;
        RectTransform trans = GetComponent<RectTransform>();
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

        Vector2 currentPos = trans.anchoredPosition;
        // x and y act as 0 or 1 masks: SwipeLeft (1, 0) gives (currentPos.x − 210, 0), and SwipeUp
        // (0, 1) gives (0, currentPos.y + 210).
        Vector2 targetPos = new Vector2((currentPos.x - swipeDistance) * x, (currentPos.y + swipeDistance) * y);

        while (true)
        {
            t += Time.deltaTime;
            trans.anchoredPosition = Vector2.Lerp(currentPos, targetPos, t * swipeSpeed);
            canvasGroup.alpha = Mathf.Lerp(0, 1, t * fadeSpeed);

            // Each cycle fades in over 0.5 s, reaches the target at t = 2 because of the
            // half-speed move, fades out from t = 2 to 2.5, then jumps back to the start at t = 3.
            if (t > fadeSpeed)
            {
                canvasGroup.alpha = Mathf.Lerp(1, 0, (t - fadeSpeed) * fadeSpeed);
            }

            if (t >= fadeSpeed + 1)
            {
                t = 0;
            }

            yield return null;
        }
    }

    public void SwipeUp()
    {
        StartCoroutine(AnimateSwipe(0, 1));
    }
    
    public void SwipeLeft()
    {
        StartCoroutine(AnimateSwipe(1, 0));
    }
	
    public void FadeIn()
    {
        StartCoroutine(AnimateFadeIn());
    }
    
	public IEnumerator AnimateFadeIn()
    {
        yield return new WaitForSeconds(delay);
        
        float t = 0;
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

        while (t <= 1)
        {
            t += Time.deltaTime;
            canvasGroup.alpha = Mathf.Lerp(0, 1, t * fadeSpeed);

			yield return null;
        }
    }
}
