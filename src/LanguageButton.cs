/*
 * Grid button whose GameObject name is a SystemLanguage name. Clicking it switches to that
 * language, and it counts as selected when the current language's name matches.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LanguageButton : GridButtonController<LanguageButton> 
{
	protected override void Start()
	{
		base.Start();
		// Enum.Parse here ignores case, but IsSelected compares the names exactly.
		button.onClick.AddListener(() => Localisation.SetLanguage((SystemLanguage)Enum.Parse(typeof(SystemLanguage), name, true)));
	}

	protected override bool IsSelected
	{
		get 
		{
			if(Localisation.CurrentLanguage.ToString() == name)
				return true;

			return false;
		}
	}
	
	protected override void OnButtonIsSelected(){}
}
