/*
 * Hides the children returned by GetActiveChildren whose rounded local position falls in the
 * central 3x3 cells. A fixed shape caches them on the first pass and later hides only that list,
 * while a dynamic shape rescans on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainClearSight : BaseClearSight
{
	/// <summary>
	/// Removes the obscuring objects.
	/// </summary>
	protected override void RemoveObscuringObjects()
	{
		if (!isDynamicShape && obscuringChildren != null)
		{
			foreach (GameObject child in obscuringChildren)
			{
				child.SetActive(false);
			}
		}
		else
		{
			if (!isDynamicShape)
			{
				obscuringChildren = new List<GameObject>();
			}
			var children = transform.GetActiveChildren();
			foreach (var child in children)
			{
				var intPos = new Vector2(Mathf.Round(child.localPosition.x), Mathf.Round(child.localPosition.y));
				// Example: (1.4, -0.6) rounds to (1, -1) and is hidden; (2, 0) is outside and is
				// kept.
				if (intPos.x > 1 || intPos.y > 1 || intPos.x < -1 || intPos.y < -1)
				{
					continue;
				}
				if (!isDynamicShape)
				{
					obscuringChildren.Add(child.gameObject);
				}
				child.gameObject.SetActive(false);
			}
		}
	}
}
