/*
 * Base for mutually exclusive grid buttons: each instance registers its Button and Image children
 * in static lists. Clicking one hides its image and disables it while restoring every other
 * registered pair. Because the lists are static in a generic class, each T keeps its own separate
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public abstract class GridButtonController<T> : MonoBehaviour
{
    protected Button button;
    private GameObject img;
    private static List<Button> buttons = new List<Button>();
    private static List<GameObject> images = new List<GameObject>();

    protected abstract bool IsSelected { get; }
    protected abstract void OnButtonIsSelected();
    private static UnityEngine.Events.UnityAction uv;

    protected virtual void Start()
    {
        PopulateLists();
        // LoadState runs before the listeners below are added, so a click replayed there fires
        // only listeners already on the button, not ChangeColor or the sound.
        LoadState();
        SetDisabledColor();

        button.onClick.AddListener(ChangeColor);
        button.onClick.AddListener(()=>
        {
            AudioController.Instance.PlaySound("Select2");
        });
    }

    void PopulateLists()
    {
        var transforms = transform.GetActiveChildren();
        foreach (var child in transforms)
        {
            var b = child.GetComponent<Button>();
            if (b)
            {
                button = b;
            }
            else
            {
                var i = child.GetComponent<Image>();
                if (i)
                {
                    img = i.gameObject;
                }
            }
        }
        // Both lists get one entry per instance at the same index, and ChangeColor relies on that
        // pairing.
        buttons.Add(button);
        images.Add(img);
    }

    void SetDisabledColor()
    {
        var block = ColorBlock.defaultColorBlock;
        // A selected button is non-interactable, and a white disabled color keeps it from being
        // tinted.
        block.disabledColor = Color.white;
        button.colors = block;
    }

    void ChangeColor()
    {
        SetToSelected();

        for (int i = 0; i < images.Count; i++)
        {
            if (images[i] == img)
                continue;
            images[i].SetActive(true);
            buttons[i].interactable = true;
        }
    }

    protected virtual void SetToSelected()
    {
        img.SetActive(false);
        button.interactable = false;
    }

    void LoadState()
    {
        if (IsSelected)
        {
            OnButtonIsSelected();
            SetToSelected();
        }
        else
        {
            button.interactable = true;
        }
    }

    public void ResetList()
    {
        buttons.Clear();
        images.Clear();
    }
}
