using UnityEngine;
using System.Collections.Generic;

public class PageSlideTrigger : MonoBehaviour 
{
	[SerializeField] private List<PageSlider> pages;
	private int slideCount;
	
	[EnumAction(typeof(ScrollDirection))]
	public void ChangePage(int direction)
	{
		if(!gameObject.activeSelf)
			return;

		// Input is dropped while any page is still animating.
		foreach(var page in pages) 
		{
			if(!page.IsCoroutineDone) 
				return;
		}

		// Right maps to -1, and any other value maps to +1.
		int dir = direction == (int)ScrollDirection.Right ? -1 : 1;

		if(!CanSlide(dir)) 
		{
			AudioController.Instance.PlaySound("Wrong");
			return;
		}

		OnSlide(dir);
		AudioController.Instance.PlaySound("Select3");

		foreach(var page in pages)
		{
			page.Slide(dir);
		}
	}

	private bool CanSlide(int dir)
	{
		// The net slide count is kept within [-(Count-1), Count-2]. A refused move is clamped
		// back to the bound. Three pages give [-2, 1].
		slideCount += dir;
		
		if(slideCount < -pages.Count+1)
		{
			slideCount = -pages.Count+1;
			return false;
		}

		if(slideCount > pages.Count-2)
		{
			slideCount = pages.Count-2;
			return false;
		}
		return true;
	}

	public    event System.Action<int> Slid;
	private void OnSlide(int dir) 
	{
		var handler = Slid;
		if(handler != null) 
			handler(dir);
	}
}
