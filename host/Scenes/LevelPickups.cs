/*
 * Adds a classic level's collectibles to a world that LevelScene.World has built, so Build needs
 * that player, canvas and navigator and must run after World. Build creates the cube, coins,
 * progress bar and win panel, handing each component its parts through chained Set calls. Print
 * later finds these same objects by type, tag and child order to describe them for Game's look
 * command, so the names and child order chosen in Build are what Print reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;
using Object = UnityEngine.Object;

/// <summary>
/// What a classic level adds to its world: the collectible cube, the coins, the progress bar and the
/// win panel.
/// </summary>
public static class LevelPickups
{
    /// <summary>
    /// Print compares the cube body's material colour with this colour exactly and calls a match
    /// amber.
    /// </summary>
    private static readonly Color missedCube = new Color32(255, 193, 7, 255);

    public static void Build(Transform player, Transform canvas, MainNavigator navigator)
    {
        // The collectible cube: what shows lives in its holder, off until CubeSpawner spawns it.
        var cube = Make("CollectibleCube", null, typeof(CubeSpawner), typeof(SpawnAnimation), typeof(CollectableAnimation), typeof(CollectableShapeController), typeof(CubeCollect));
        cube.tag = "CollectibleCube";
        var holder = Make("Holder", cube.transform, typeof(ObjectDespawner));
        var body = Make("Cube", holder.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        body.sharedMaterial = Asset<Material>("Collectible");
        // There are five digit children, Number1 to Number5, with only Number1 active. Print reads
        // the active child's name after its six-letter prefix, so Number3 shows as cube 3, and
        // renaming these children breaks that.
        var numbers = Enumerable.Range(1, 5).Select(n => Make("Number" + n, holder.transform)).ToList();
        numbers.Skip(1).ToList().ForEach(n => n.SetActive(false));
        holder.SetActive(false);
        var spawnEffect = Make("SpawnEffect", null, typeof(ParticleSystem));
        cube.GetComponent<CubeSpawner>().Set("holder", holder).Set("spawnEffect", spawnEffect.GetComponent<ParticleSystem>());
        cube.GetComponent<CollectableAnimation>().Set("curve", Shrink()).Set("holder", holder).Set("clipName", "Collectible");
        cube.GetComponent<CollectableShapeController>().Set("numbers", numbers).Set("cube", body);

        // Coins: pooled copies of an inactive template, parented to the spawner.
        var coin = Make("Coin", null, typeof(SpawnAnimation), typeof(CollectableAnimation), typeof(CoinDespawner));
        coin.GetComponent<CollectableAnimation>().Set("curve", Shrink()).Set("clipName", "Coin");
        coin.SetActive(false);
        var spawner = Make("CoinSpawner", null, typeof(CoinSpawner));
        spawner.tag = "Spawner";
        spawner.GetComponent<CoinSpawner>().Set("coinPrefab", coin);

        var coins = MakeText(canvas, "Coins", "0", false).gameObject.AddComponent<CoinController>();

        var bar = Ui("ProgressBar", canvas, typeof(ProgressBarController));
        bar.tag = "CollectibleCubeBar";
        bar.GetComponent<ProgressBarController>().Set("collectableDespawner", holder.GetComponent<ObjectDespawner>());
        // Each element gets Empty as child 0 and Full as child 1, in that order. Print takes
        // GetChild(1) as the full image, so swapping the two makes the bar read wrong. Full starts
        // off, so all five elements start empty.
        for (int i = 1; i <= 5; i++)
        {
            var element = Ui("Element" + i, bar.transform, typeof(ProgressBarElementController));
            var empty = Ui("Empty", element.transform, typeof(Image));
            var full = Ui("Full", element.transform, typeof(Image));
            full.SetActive(false);
            element.GetComponent<ProgressBarElementController>().Set("full", full).Set("empty", empty).Set("image", full.GetComponent<Image>());
        }

        // The player gains all three pickup components; only CoinPickup is told where the coin
        // count is shown.
        player.gameObject.AddComponent<CollectablesPickup>();
        player.gameObject.AddComponent<CubePickup>();
        player.gameObject.AddComponent<CoinPickup>().Set("coinController", coins);

        // The win panel: a page with Next, and the rate prompt as a second page that Next slides in.
        var winEffect = Make("WinEffect", null, typeof(ParticleSystem), typeof(WinEffectController));
        winEffect.SetActive(false);
        var panel = Ui("WinPanel", canvas, typeof(PageSlideTrigger), typeof(RateController));
        var rate = panel.GetComponent<RateController>();
        var winPage = Ui("WinPage", panel.transform, typeof(PageSlider));
        var win = Ui("Win", winPage.transform, typeof(NextLevelButtonController));
        MakeText(win.transform, "Title", "Level Complete");
        // Two Next buttons share one label: the locked copy cannot be pressed, and
        // NextLevelButtonController is given both.
        var locked = MakeButton(win.transform, "NextLocked", "Next");
        locked.interactable = false;
        var next = MakeButton(win.transform, "Next", "Next", rate.Next);
        win.GetComponent<NextLevelButtonController>().Set("lockedButton", locked.gameObject).Set("unlockedButton", next.gameObject);

        var ratePage = Ui("RatePage", panel.transform, typeof(PageSlider));
        // The rate page starts displaced by 1000 along x, the same offset the select scenes give
        // every page after the first, and its prompt starts off.
        ratePage.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
        var prompt = Ui("RatePrompt", ratePage.transform, typeof(PanelAnimation), typeof(SlideAnimation));
        var rateUs = MakeText(prompt.transform, "RateUs", "Enjoying the game? Rate us!").gameObject;
        var thanks = MakeText(prompt.transform, "ThankYou", "Thank you!").gameObject;
        thanks.SetActive(false);
        // Rate has two listeners, run in order: RateController.Rate first, then the prompt slides
        // down.
        var rateButton = MakeButton(prompt.transform, "Rate", "Rate", rate.Rate, () => prompt.GetComponent<SlideAnimation>().Slide(SlideDirection.Down));
        rateButton.gameObject.AddComponent<ButtonToggle>();
        MakeButton(prompt.transform, "Close", "Close", rate.Close);
        prompt.SetActive(false);

        winPage.GetComponent<PageSlider>().Set("holder", win);
        ratePage.GetComponent<PageSlider>().Set("holder", prompt);
        panel.GetComponent<PageSlideTrigger>().Set("pages", new List<PageSlider> { winPage.GetComponent<PageSlider>(), ratePage.GetComponent<PageSlider>() });
        rate.Set("navigator", navigator).Set("pageSlideTrigger", panel.GetComponent<PageSlideTrigger>()).Set("panelAnimation", prompt.GetComponent<PanelAnimation>())
            .Set("button", rateButton.GetComponent<ButtonToggle>()).Set("thankYouText", thanks).Set("rateUsText", rateUs);
        panel.SetActive(false);
        Make("WinScreen", null, typeof(WinScreenController)).GetComponent<WinScreenController>()
            .Set("winPanel", panel).Set("winEffect", winEffect.GetComponent<WinEffectController>());
    }

    /// <summary>
    /// A collected cube or coin shrinks into the player.
    /// </summary>
    private static AnimationCurve Shrink()
    {
        return new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
    }

    /// <summary>
    /// The part of "look" that the pickups add: the coins, the bar, the cube and coins ahead and the
    /// win effect. Prints nothing outside a classic level.
    /// </summary>
    public static void Print()
    {
        var bar = Object.FindObjectOfType<ProgressBarController>();
        // The progress bar exists only in a classic level, so its absence ends the printout; the
        // player is then found by the tag that World gives it.
        if (!bar)
            return;
        float z = GameObject.FindWithTag("Player").transform.position.z;

        // Only coins beyond the player's z are listed, nearest first, each described through
        // Place.
        var ahead = Object.FindObjectsOfType<CoinDespawner>().Select(c => c.transform.position).Where(p => p.z > z).OrderBy(p => p.z).Select(p => Place(p, z));
        Console.WriteLine("Coins: " + Object.FindObjectOfType<CoinController>().GetComponent<Text>().text + (ahead.Any() ? ", ahead at " + string.Join(", ", ahead) : ""));

        var elements = bar.GetComponentsInChildren<ProgressBarElementController>().Select(e => e.transform.GetChild(1)).ToList();
        // An element counts as missed when its full image is exactly LightOrange. Indexes become
        // 1-based and zeros are dropped, so orange on the second and fourth elements prints
        // "missed 2, 4"; the filled count is the number of active Full objects.
        var missed = elements.Select((full, i) => full.GetComponent<Image>().color == MaterialPool.GetColor(MyColors.LightOrange) ? i + 1 : 0).Where(i => i > 0);
        Console.WriteLine($"Bar: {elements.Count(e => e.gameObject.activeSelf)} of {elements.Count}" + (missed.Any() ? ", missed " + string.Join(", ", missed) : ""));

        var cube = Object.FindObjectOfType<CollectableShapeController>();
        var body = cube.GetComponentInChildren<MeshRenderer>();
        // Nothing is printed when no renderer is found under the cube.
        if (body)
            Console.WriteLine($"Collectible cube {body.transform.parent.Cast<Transform>().First(t => t.name.StartsWith("Number") && t.gameObject.activeSelf).name.Substring(6)}: {Place(cube.transform.position, z)}"
                + (body.sharedMaterial.color == missedCube ? ", amber (the last one was missed)" : ""));

        // Each win effect is reported by its z distance past the player, rounded to a whole
        // number.
        foreach (var effect in Object.FindObjectsOfType<WinEffectController>())
            Console.WriteLine($"Win effect: {effect.transform.position.z - z:F0} ahead of the player");
    }

    private static string Place(Vector3 position, float z)
    {
        // Distance is measured along z only and rounded: a coin at z 52.4 with the player at 40
        // reads "12 ahead".
        return $"lane {LevelLook.Lane(position)} row {LevelLook.Row(position)}, {position.z - z:F0} ahead";
    }
}
