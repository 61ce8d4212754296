/*
 * Rewrites the sibling Text label through ArabicFixer.Fix the first time the referenced panel
 * raises AnimationCompleted. Later completions leave the text alone.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

[RequireComponent(typeof(Text))]
public class ArabicTextFixer : MonoBehaviour 
{
	[SerializeField] private PanelAnimation panel;
	private bool isFixed;

	private void Start()
	{
		var textLabel = GetComponent<Text>();

		panel.AnimationCompleted += () =>
		{
			if(isFixed)
				return;

			textLabel.text = ArabicFixer.Fix(textLabel.text);
			isFixed = true;
		};
	}
}
