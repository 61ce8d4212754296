/*
 * Slides this rect vertically into its current position each time it is enabled or Slide is
 * called, starting yOffset units away. IsAnimationCompleted is false while it moves.
 */
using UnityEngine;
using System.Collections;

public class SlideAnimation : MonoBehaviour 
{
	public bool IsAnimationCompleted         { get; private set; }
	[SerializeField] private SlideDirection slideDirection;
	[SerializeField] private int yOffset = 150;
	[SerializeField] private float animationSpeed = 1.5f;
	private RectTransform rectTrans;
	
	private void OnEnable()
	{
		// The RectTransform is fetched here rather than in Start, so it is set before the first
		// Animate runs.
		rectTrans = GetComponent<RectTransform>();
		StartCoroutine(Animate(slideDirection));
	}
	
	private IEnumerator Animate(SlideDirection slideDirection)
	{
		IsAnimationCompleted = false;
		// Up starts below the target so the rect moves up, and any other direction starts above
		// it. With yOffset 150 and Up, a rect at y 0 starts at -150.
		int direction = slideDirection == SlideDirection.Up ? -1 : +1;
		float t = 0f;
		// The current y is taken as the resting position, so a Slide called during a running
		// animation uses the mid-move position.
		float targetPosition = rectTrans.anchoredPosition.y;
		float currentPosition = rectTrans.anchoredPosition.y + yOffset * direction;
		
		while(t < 1.0f) 
		{
			t += Time.deltaTime * animationSpeed;
			rectTrans.anchoredPosition = new Vector2(rectTrans.anchoredPosition.x, Mathf.Lerp(currentPosition, targetPosition, MyFunction.SLerp(t)));
			yield return null;
		}
		
		rectTrans.anchoredPosition = new Vector2(rectTrans.anchoredPosition.x, targetPosition);
		
		IsAnimationCompleted = true;
	}
	
	public void Slide(SlideDirection slideDirection)
	{
		StartCoroutine(Animate(slideDirection));
	}
}
