/*
 * Subtracts each reported slide direction from this object's sibling index, so a Right slide (-1)
 * moves it one place later.
 */
using UnityEngine;

public class PageNumberController: MonoBehaviour 
{ 
	[SerializeField] private PageSlideTrigger pageTrigger;

	private void Start()
	{
		pageTrigger.Slid += d => { transform.SetSiblingIndex(transform.GetSiblingIndex() - d); };
	}
}
