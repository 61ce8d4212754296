/*
 * Pairs a location button with another button. Clicking either one flips this button's border and
 * interactability, and clicking this one stores its parent's sibling index as the chosen location.
 * On start it marks itself if that stored index matches; otherwise it may press the right arrow to
 * page toward the stored location.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LocationButtonController : MonoBehaviour 
{
	[SerializeField] private Button otherButton;
	[SerializeField] private Button rightArrow;
	[SerializeField] private Button leftArrow;
	private GameObject border;
	private Button myButton;
	private int index;

	private void Start()
	{
		// The index comes from the parent's position among its siblings, not from this button's
		// own position.
		index = transform.parent.GetSiblingIndex();
		border = transform.GetChild(0).gameObject;
		myButton = GetComponent<Button>();
		myButton.onClick.AddListener(OnClick);
		myButton.onClick.AddListener(Save);
		otherButton.onClick.AddListener(OnClick);

		Load();
	}

	private void OnClick()
	{
		border.SetActive(!border.activeSelf);
		myButton.interactable = !myButton.interactable;
	}

	private void Save()
	{
		PlayerPrefs.SetInt(DataHelper.LocationIndexKey, index);
	}

	private void Load()
	{
		int locationIndex = PlayerPrefs.GetInt(DataHelper.LocationIndexKey, 0);

		if(locationIndex == index)
		{
			OnClick();
		}
		else
		{
			StartCoroutine(GoToSelectedLocation(locationIndex));
		}
	}

	private IEnumerator GoToSelectedLocation(int locationIndex)
	{
		// Waits half a second before paging. Only one right-arrow press is made, and nothing
		// happens when the stored index is lower.
		yield return new WaitForSeconds(0.5f);
		
		if(locationIndex > index)
		{
			rightArrow.onClick.Invoke();
		}
	}
}
