/*
 * Marks a category grid button as selected from the saved texture choice and, when it is selected,
 * replays its click.
 */
using UnityEngine;

public class CategoryButtonController : GridButtonController<CategoryButtonController>
{
    protected override bool IsSelected
    {
        get
        {
            bool isSelected = false;

            if (PlayerPrefs.HasKey(DataHelper.SelectedTextureKey))
            {
                // Selected when the saved method name contains this object's name, e.g. a saved
                // "SetFlag" matches a button named "Flag".
                isSelected = PlayerPrefs.GetString(DataHelper.SelectedTextureKey).Contains(transform.name);
            }
            else if (!button.IsInteractable())
            {
                isSelected = true;
            }

            return isSelected;
        }
    }

    protected override void OnButtonIsSelected() { button.onClick.Invoke(); }
}
