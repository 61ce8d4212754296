/*
 * Builds the level grid as pages of eight buttons, one page for every eight of
 * DataHelper.NumberOfLevels, and wires the arrows, page marker, orientation layout and menu music
 * to those pages. Each level button stops the menu music and hands its level, along with the
 * shared SceneTransition, to its controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The LevelSelect scene: two pages of eight level buttons that the arrows slide, the page marker,
/// a layout that follows the screen's orientation, and the way back to the menu.
/// </summary>
public static class LevelSelectScene
{
    private const int perPage = 8;

    public static void Build()
    {
        var navigator = Navigator();
        var transition = navigator.GetComponent<SceneTransition>();
        var canvas = Ui("Canvas", null, typeof(LevelSelectLayoutController), typeof(MenuMusicController), typeof(ButtonSoundController), typeof(PageSlideTrigger)).transform;
        var music = canvas.GetComponent<MenuMusicController>().Set("sceneTransition", transition);
        var trigger = canvas.GetComponent<PageSlideTrigger>();

        var mask = Ui("Mask", canvas).GetComponent<RectTransform>();
        var panel = Ui("Pages", mask).GetComponent<RectTransform>();
        var pages = new List<PageSlider>();
        var grids = new List<GridLayoutGroup>();
        // Page p holds levels p*8+1 to (p+1)*8: with 16 levels, page 1 has levels 1 to 8 and page
        // 2 has levels 9 to 16. Pages after the first start offset 1000 along x, with their grid
        // hidden.
        for (int p = 0; p < DataHelper.NumberOfLevels / perPage; p++)
        {
            var page = Ui("Page" + (p + 1), panel, typeof(PageSlider));
            var grid = Ui("Grid", page.transform, typeof(GridLayoutGroup));
            grid.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 1200);
            for (int level = p * perPage + 1; level <= (p + 1) * perPage; level++)
            {
                var button = MakeButton(grid.transform, "Level" + level, null, music.StopMusic);
                MakeText(button.transform, "Label", level.ToString(), false);
                button.gameObject.AddComponent<LevelSelectButtonController>().Set("level", level).Set("sceneTransition", transition);
            }
            if (p > 0)
            {
                page.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
                grid.SetActive(false);
            }
            pages.Add(page.GetComponent<PageSlider>().Set("holder", grid));
            grids.Add(grid.GetComponent<GridLayoutGroup>());
        }
        trigger.Set("pages", pages);
        // The layout controller gets every page's grid plus the panel and the mask, so one list
        // covers all pages.
        canvas.GetComponent<LevelSelectLayoutController>().Set("grids", grids).Set("panel", panel).Set("mask", mask);

        var numbers = Ui("PageNumbers", canvas).transform;
        MakeText(numbers, "Current", "●", false).gameObject.AddComponent<PageNumberController>().Set("pageTrigger", trigger);
        // One filled marker is made, plus a hollow one for each further page, so two pages give ●
        // ○.
        for (int p = 1; p < pages.Count; p++)
            MakeText(numbers, "Page", "○", false);

        MakeButton(canvas, "Left", null, () => trigger.ChangePage((int)ScrollDirection.Left));
        MakeButton(canvas, "Right", null, () => trigger.ChangePage((int)ScrollDirection.Right));
        BackToMenu(canvas, navigator);
    }
}
