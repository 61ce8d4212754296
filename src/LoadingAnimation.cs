/*
 * Animates the active child elements as a loading indicator. All of them cycle color continuously,
 * while scale changes ripple across them in waves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingAnimation : MonoBehaviour
{
	[SerializeField] private float resizeSpeed = 3f;
	[SerializeField] private float colorSpeed  = 0.1f;
	private List<LoadingAnimationElement> rects;
	
	private void Awake()
	{
		rects = new List<LoadingAnimationElement>();
		var children = transform.GetActiveChildren();
		
		foreach(var child in children)
		{
			rects.Add(child.GetComponent<LoadingAnimationElement>());
		}
	}
	
	private void OnEnable()
	{
		StartCoroutine(Animate());
	}
	
	private IEnumerator Animate()
	{
		yield return null;
		float t = 0f, h = 0f;
		// The groups are the anti-diagonals of nine indices read as a 3x3 row-major grid, so the
		// animation needs at least nine children.
		int[][] query = new int[][]{
			new int[]{ 0 }, 
			new int[]{ 1,3 },
			new int[]{ 2,4,6 }, 
			new int[]{ 5,7 }, 
			new int[]{ 8 }
		};
		int j = 0;
		int currentScl = 1, targetScl = 0;
		
		while(true) 
		{
			t += Time.deltaTime * resizeSpeed; 
			h += Time.deltaTime * colorSpeed;
			
			foreach(var rect in rects) 
			{
				rect.ChangeColor(h);
			}
			
			// The hue wraps to 0 once it reaches 1, after this frame's colors have already been
			// set.
			if(h >= 1f) h = 0f;
			
			// A group fires every 0.3 units of t, which is every 0.1 s at the default resizeSpeed
			// of 3.
			if(t >= 0.3f) 
			{
				t = 0f;
				
				foreach(int i in query[j])
				{
					rects[i].Resize(currentScl, targetScl, resizeSpeed);
				}
				
				j++;
				
				if(j >= query.Length) 
				{ 
					j = 0;
					int temp = currentScl;
					currentScl = targetScl;
					targetScl = temp;
					
					// The first full pass shrinks and the second grows. After the grow pass the
					// scales swap back so current is 1, and t restarts at -1, adding a pause of
					// 1/resizeSpeed seconds before the next shrink.
					if(currentScl == 1)
						t = -1;
				}
			}
			
			yield return null;
		}
	}
}
