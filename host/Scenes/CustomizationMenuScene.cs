using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The CustomizationMenu scene: the cube that wears the chosen colour, flag or skin, the three
/// lists of items that the category buttons switch between, the unlock button with its price, the
/// coins, restoring purchases, a layout that follows the screen's orientation, and the way back.
/// </summary>
public static class CustomizationMenuScene
{
    public static void Build()
    {
        var navigator = Navigator();
        var customization = Customization();

        var cube = Make("Cube", null, typeof(CubeTextureAnimation), typeof(MaterialController));
        cube.GetComponent<CubeTextureAnimation>().Set("customizationController", customization);
        for (int i = 0; i < 9; i++)
            Make("Cell", cube.transform, typeof(MeshRenderer)).transform.localPosition = new Vector3(i % 3 - 1, i / 3 - 1, 0);

        var canvas = Ui("Canvas", null, typeof(CustomizationLayoutController), typeof(MenuMusicController), typeof(ButtonSoundController)).transform;
        canvas.GetComponent<MenuMusicController>().Set("sceneTransition", navigator.GetComponent<SceneTransition>());
        var coins = MakeText(canvas, "Coins", "0", false).gameObject.AddComponent<CoinController>();

        var items = Ui("Items", canvas).GetComponent<RectTransform>();
        items.sizeDelta = new Vector2(1000, 600);
        var lists = new[]
        {
            List(items, "ColorList", typeof(MyColors), customization.SetColor),
            List(items, "FlagList", typeof(CustomizationController.Flags), customization.SetFlag),
            List(items, "SkinList", typeof(SpecialTextures), s => (s == (int)SpecialTextures.Rubik || s == (int)SpecialTextures.Lego
                ? (Action<int>)customization.SetSpecialTexutreWithColor : customization.SetSpecialTexture)(s))
        };
        canvas.GetComponent<CustomizationLayoutController>().Set("cube", cube.transform)
            .Set("grids", lists.Select(l => l.GetComponent<GridLayoutGroup>()).ToList()).Set("textureGrid", items)
            .Set("button", lists[0].transform.GetChild(0).GetComponent<RectTransform>());

        var categories = Ui("Categories", canvas).transform;
        CategoryButtonController category = null;
        // A holder is named for the part of the saved setter's name that its category alone holds.
        foreach (var ((key, name), list) in new[] { ("SetColor", "Colors"), ("SetFlag", "Flags"), ("SetSpecial", "Skins") }.Zip(lists))
        {
            var holder = Ui(key, categories, typeof(CategoryButtonController));
            var button = MakeButton(holder.transform, name, name, () => Array.ForEach(lists, l => l.SetActive(l == list)));
            Ui("Shade", holder.transform, typeof(Image));
            // The first category starts picked: CategoryButtonController then shows its list.
            button.interactable = category != null;
            category ??= holder.GetComponent<CategoryButtonController>();
        }

        var unlock = MakeButton(canvas, "Unlock", "Unlock");
        var price = MakeText(unlock.transform, "Price", "", false).gameObject.AddComponent<PriceSetter>();
        unlock.gameObject.AddComponent<UnlockButton>().Set("customizationController", customization).Set("coinController", coins).Set("priceSetter", price);

        MakeButton(canvas, "Restore", "Restore Purchases", () => IAPController.Instance.RestorePurchases());
        BackToMenu(canvas, navigator, category.ResetList);
    }

    /// <summary>
    /// A grid with one button per value of the enum, each calling the setter with its value; shown
    /// when its category is picked.
    /// </summary>
    private static GameObject List(Transform parent, string name, Type values, Action<int> setter)
    {
        var grid = Ui(name, parent, typeof(GridLayoutGroup));
        grid.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
        foreach (int value in Enum.GetValues(values))
            MakeButton(grid.transform, Enum.GetName(values, value), null, () => setter(value));
        grid.SetActive(false);
        return grid;
    }
}
