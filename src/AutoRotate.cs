/*
 * Drives a toggle button that switches the screen between auto-rotation and portrait. The choice
 * is saved in PlayerPrefs, and the button's icon and localized label are updated to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoRotate : MonoBehaviour 
{
	private const string screenOrientationKey = "ScreenOrientation";
	[SerializeField] private Sprite autoRotate, portrait;
	[SerializeField] private Image icon;
	private ScreenOrientation orientation;

	/// <summary>
	/// Read from PlayerPrefs on each access, falling back to AutoRotation when nothing is stored;
	/// being static, it can be read without an instance.
	/// </summary>
	public static ScreenOrientation PlayerScreenOrientation { get { return (ScreenOrientation)PlayerPrefs.GetInt(screenOrientationKey, (int)ScreenOrientation.AutoRotation); } }
	private TextLocalizer textLocalizer;
	private Text textLabel;

	private ScreenOrientation Orientation 
	{
		get { return orientation; }
		set 
		{ 
			orientation = value;
			PlayerPrefs.SetInt(screenOrientationKey, (int)value);
		}
	}

	private void Start()
	{
		// Assigns the backing field directly, so starting up reads the saved value without writing
		// it back.
		orientation = PlayerScreenOrientation;
		textLocalizer = GetComponentInChildren<TextLocalizer>();
		textLabel = textLocalizer.GetComponent<Text>();
		var button = GetComponentInChildren<Button>();

		button.onClick.AddListener(ToggleAutoRotation);

		if(Orientation == ScreenOrientation.AutoRotation) 
		{
			SetButtonToAutoRotate();
		}
		else
		{
			SetButtonToPortrait();
		}
	}

	private void ToggleAutoRotation()
	{
		// Any stored orientation other than AutoRotation is treated as portrait, so a click always
		// flips between these two values.
		if(Orientation == ScreenOrientation.AutoRotation) 
		{					
			Orientation = ScreenOrientation.Portrait;
			Screen.orientation = Orientation;
			SetButtonToPortrait();
		} 
		else 
		{
			Orientation = ScreenOrientation.AutoRotation;
			Screen.orientation = Orientation;
			SetButtonToAutoRotate();
		}
	}

	private void SetButtonToAutoRotate()
	{
		icon.sprite = autoRotate;
		// The label is set before UpdateText is called on the localizer.
		textLabel.text = "Auto Rotate";
		textLocalizer.UpdateText();
	}

	private void SetButtonToPortrait()
	{
		icon.sprite = portrait;
		textLabel.text = "Portrait";
		textLocalizer.UpdateText();
	}
}
