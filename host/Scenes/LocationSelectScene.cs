/*
 * Builds a two-page location picker, Concrete then Wood, that the arrows slide between, plus the
 * way back to the menu. Each location button is given the other button and both arrows.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The LocationSelect scene: the two locations on pages that the arrows slide, the chosen one
/// marked, and the way back to the menu.
/// </summary>
public static class LocationSelectScene
{
    public static void Build()
    {
        var navigator = Navigator();
        var canvas = Ui("Canvas", null, typeof(ButtonSoundController), typeof(PageSlideTrigger)).transform;
        var trigger = canvas.GetComponent<PageSlideTrigger>();
        var left = MakeButton(canvas, "Left", null, () => trigger.ChangePage((int)ScrollDirection.Left));
        var right = MakeButton(canvas, "Right", null, () => trigger.ChangePage((int)ScrollDirection.Right));

        var panel = Ui("Pages", canvas).transform;
        var buttons = new Button[2];
        var pages = new PageSlider[2];
        foreach (var (index, name) in new[] { (0, "Concrete"), (1, "Wood") })
        {
            var page = Ui(name + "Page", panel, typeof(PageSlider));
            buttons[index] = MakeButton(page.transform, name, null);
            MakeText(buttons[index].transform, "Border", "✓", false).gameObject.SetActive(false);
            MakeText(buttons[index].transform, "Label", name);
            pages[index] = page.GetComponent<PageSlider>().Set("holder", buttons[index].gameObject);
        }
        // Only the Concrete page starts in view: the Wood page is moved 1000 along x and its
        // button is hidden. Each button's tick border also starts hidden.
        pages[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
        buttons[1].gameObject.SetActive(false);
        trigger.Set("pages", new System.Collections.Generic.List<PageSlider>(pages));
        // buttons[1 - i] pairs button 0 with button 1, and button 1 with button 0.
        for (int i = 0; i < 2; i++)
            buttons[i].gameObject.AddComponent<LocationButtonController>().Set("otherButton", buttons[1 - i]).Set("rightArrow", right).Set("leftArrow", left);

        BackToMenu(canvas, navigator);
    }
}
