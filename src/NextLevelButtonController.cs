/*
 * Shows either the locked or the unlocked next-level button once at start, based on
 * LevelSelectButtonController.IsNextLevelUnlocked, and hides the other.
 */
using UnityEngine;

public class NextLevelButtonController : MonoBehaviour 
{
	[SerializeField] private GameObject lockedButton, unlockedButton;

	private void Start()
	{
		if(LevelSelectButtonController.IsNextLevelUnlocked) 
		{
			UnlockButton();
		} 
		else 
		{
			LockButton();
		}
	}

	private void LockButton()
	{
		lockedButton.SetActive(true);
		unlockedButton.SetActive(false);
	}

	private void UnlockButton()
	{
		unlockedButton.SetActive(true);
		lockedButton.SetActive(false);
	}
}
