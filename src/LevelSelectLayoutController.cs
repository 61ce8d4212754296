/*
 * Adapts the level-select grids and their panel to the screen's orientation and aspect ratio.
 * SetGridConstraint first picks each grid's constraint. Two end-of-frame coroutines then measure
 * the active grid once per orientation and resize the panel, and the mask if present, to fit it.
 * The same three steps run on Start, on OnEnable and on every rect dimension change, so a rotation
 * lays the screen out again.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelectLayoutController : MonoBehaviour 
{
	[SerializeField] private List<GridLayoutGroup> grids;
	[SerializeField] private GridLayoutGroup.Constraint horizontal = GridLayoutGroup.Constraint.FixedRowCount;
	[SerializeField] private GridLayoutGroup.Constraint vertical   = GridLayoutGroup.Constraint.FixedColumnCount;
	[SerializeField] private int horizontalConstraintCount = 2;
	[SerializeField] private int verticalConstraintCount   = 2;
	[SerializeField] private bool useFlexible = true;
	[SerializeField] private RectTransform panel, mask;
	private Vector2 originalSizeDelta;
	private Vector2 preferredPortraitSizeDelta;
	private Vector2 preferredLandscapeSizeDelta;
	private WaitForEndOfFrame waitForEndOfFrame;

	RectTransform ActiveGrid
	{
		get
		{
			// Needs at least two grids: the first is used while it is active, otherwise the
			// second.
			return grids[0].gameObject.activeSelf ? grids[0].GetComponent<RectTransform>() : grids[1].GetComponent<RectTransform>(); 
		}
	}

	private void Start()
	{
		waitForEndOfFrame = new WaitForEndOfFrame();
		originalSizeDelta = panel.sizeDelta;
		
		SetGridConstraint();
		StartCoroutine(SetPreferredSizeDelta());
		StartCoroutine(SetPanelConstraint());
	}

	private void OnEnable()
	{
		SetGridConstraint();
		StartCoroutine(SetPreferredSizeDelta());
		StartCoroutine(SetPanelConstraint());
	}

	private void OnRectTransformDimensionsChange()
	{
		// Ignores calls that arrive before Start has created waitForEndOfFrame or while the object
		// is inactive.
		if(!panel || !gameObject.activeSelf || waitForEndOfFrame == null)
			return;

		SetGridConstraint();
		StartCoroutine(SetPreferredSizeDelta());
		StartCoroutine(SetPanelConstraint());
	}

	private void SetGridConstraint()
	{
		foreach(var grid in grids) 
		{
			if(MyScreen.IsPortrait) 
			{ 
				grid.constraintCount = verticalConstraintCount;

				// AspectRatio is the long side over the short, so 16:9 gives 1.78 and 4:3 gives
				// 1.33, both at or above 1.3. Only squarer screens such as 5:4 (1.25) reach the
				// other branches.
				if(MyScreen.AspectRatio >= 1.3f) 
				{
					grid.constraint = vertical;
				} 
				else if(useFlexible) 
				{
					grid.constraint = GridLayoutGroup.Constraint.Flexible;
				} 
				else 
				{
					grid.constraint = vertical;
				}
			} 
			else 
			{ 
				grid.constraintCount = horizontalConstraintCount;

				if(MyScreen.AspectRatio >= 1.3f) 
				{
					grid.constraint = horizontal;
				} 
				else if(useFlexible) 
				{
					grid.constraint = GridLayoutGroup.Constraint.Flexible;
				} 
				else 
				{
					// In landscape on a squarish screen with useFlexible off, the vertical
					// constraint and count are used instead of the horizontal ones.
					grid.constraint = vertical;
					grid.constraintCount = verticalConstraintCount;
				} 
			}	
		}
	}

	private IEnumerator SetPanelConstraint()
	{
		// Both coroutines yield on the same end of frame; this one is started after
		// SetPreferredSizeDelta, so it applies the size that one measured.
		yield return waitForEndOfFrame;
		var preferredSizeDelta = MyScreen.IsPortrait ? preferredPortraitSizeDelta : preferredLandscapeSizeDelta;
		panel.sizeDelta = new Vector2(preferredSizeDelta.x, preferredSizeDelta.y);

		if(mask)
			mask.sizeDelta = panel.sizeDelta;
	}

	private IEnumerator SetPreferredSizeDelta()
	{
		yield return waitForEndOfFrame;
		
		if(MyScreen.IsPortrait) 
		{ 
			// A zero vector means not measured yet, so each orientation is measured only once per
			// component lifetime.
			if(preferredPortraitSizeDelta == Vector2.zero) 
			{
				var activeGrid = ActiveGrid;
				panel.sizeDelta = originalSizeDelta;
				// Resets the panel to its original size, then adds the difference between grid and
				// panel to the original sizeDelta. For example, a grid 800 wide, a panel 600 wide
				// and an original x of 20 give 220.
				preferredPortraitSizeDelta.x = activeGrid.rect.width  - panel.rect.width  + originalSizeDelta.x;
				preferredPortraitSizeDelta.y = activeGrid.rect.height - panel.rect.height + originalSizeDelta.y;
			}
		} 
		else 
		{ 
			if(preferredLandscapeSizeDelta == Vector2.zero) 
			{
				var activeGrid = ActiveGrid;
				panel.sizeDelta = originalSizeDelta;
				preferredLandscapeSizeDelta.x = activeGrid.rect.width  - panel.rect.width  + originalSizeDelta.x;
				preferredLandscapeSizeDelta.y = activeGrid.rect.height - panel.rect.height + originalSizeDelta.y; 
			}
		}
	}
}
