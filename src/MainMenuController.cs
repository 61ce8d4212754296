/*
 * Main menu handlers for toggling the credits, sending a button-press analytics event tagged with
 * the chosen game mode, and quitting on Escape.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class MainMenuController : MonoBehaviour 
{
	[SerializeField] private GameObject credits;
	[SerializeField] private GameObject[] panels;

	public void ToggleCredits()
	{
		credits.SetActive(!credits.activeSelf);
	}

	public void ArcadeAnalytics()
	{
		AnalyticsEvent.Custom(DataHelper.ButtonPressEvent, new Dictionary<string, object>
		{
			{ "GameMode", GameMode.Arcade.ToString() }
		});
	}

	public void ClassicAnalytics()
	{
		AnalyticsEvent.Custom(DataHelper.ButtonPressEvent, new Dictionary<string, object>
		{
			{ "GameMode", GameMode.Classic.ToString() }
		});
	}

	private void Update()
	{
		// Escape, which Unity also reports for the Android back button, quits only when none of
		// the listed panels is active.
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			foreach(var panel in panels)
			{
				if(panel.activeSelf)
					return;
			}

			Application.Quit();
		}
	}
}
