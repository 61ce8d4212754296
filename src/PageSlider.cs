/*
 * Slides one page horizontally out of or into its parent's view. A page at x 0 moves out to one
 * side, and its holder is then deactivated. Any other page jumps to the opposite side and moves in
 * to 0. IsCoroutineDone is false while a slide is running.
 */
using UnityEngine;
using System.Collections;

public class PageSlider : MonoBehaviour 
{
	public bool IsCoroutineDone        { get { return isCoroutineDone; } }
	
	[SerializeField] private GameObject holder;
	private bool isCoroutineDone = true;
	private const float animationSpeed = 4.0f;
	private RectTransform rectTrans;
	private RectTransform parentRectTrans;

	private void Start()
	{
		rectTrans = GetComponent<RectTransform>();
		parentRectTrans = transform.parent.GetComponent<RectTransform>();
	}
	
	public void Slide(int dir)
	{
		// The holder is activated first, so a page sliding in is visible during the move.
		holder.SetActive(true);
		StartCoroutine(AnimateSlide(dir));
	}
	
	private IEnumerator AnimateSlide(int dir)
	{
		this.isCoroutineDone = false;
		float t  = 0f, targetPosition = 0f, currentPosition = rectTrans.anchoredPosition.x;
		
		if(Mathf.RoundToInt(currentPosition) == 0) 
		{
			// Half of the parent width plus the page width puts the page just past the parent's
			// edge. For example, parent 800, page 800 and dir -1 give -800.
			targetPosition = (parentRectTrans.rect.width + rectTrans.rect.width) *  dir * 0.5f;
		} 
		else 
		{ 
			// The start is placed on the side opposite to dir, so the page enters moving in
			// direction dir.
			currentPosition = (parentRectTrans.rect.width + rectTrans.rect.width) * -dir * 0.5f;
			targetPosition = 0f;
		}

		while(t <= 1f) 
		{
			t += Time.deltaTime * animationSpeed;
			rectTrans.anchoredPosition = new Vector2(Mathf.Lerp(currentPosition, targetPosition, MyFunction.SLerp(t)), rectTrans.anchoredPosition.y);
			yield return null;
		}
		// Snaps to the exact target once the loop ends.
		rectTrans.anchoredPosition = new Vector2(targetPosition, rectTrans.anchoredPosition.y);
		
		if(targetPosition != 0f) 
			holder.SetActive(false);

		this.isCoroutineDone = true;
	}
}
