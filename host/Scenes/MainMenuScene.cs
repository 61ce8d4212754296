/*
 * Builds the main menu scene: a camera with a dentable cube, the mode buttons, leaderboards,
 * sign-in, and two closed panels, settings and more coins, each opened by its own PanelToggler.
 * Both panels share one Overlay's PanelToggle and are listed on MainMenuController at the end. The
 * loading screen built early is given to both sign-in and the rewarded video. The leave buttons
 * get their extra listener only after Settings is built, because the language button is looked up
 * inside that panel.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The main menu: the modes and screens, the settings panel (music, sound, orientation, language,
/// credits), sign-in, leaderboards, the coins with the more coins panel (a video, a social button,
/// removing ads) and its banner, and the cube that dents when pressed.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        var navigator = Navigator();
        var camera = MainCamera(new Vector3(0, 0, -10), typeof(MeshDeformerInput), typeof(LocationSkyboxController));
        camera.GetComponent<LocationSkyboxController>().Set("isMenu", true).Set("menuSkybox", Asset<Material>("Menu Skybox"));

        var cube = Make("Cube", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
        // The cube uses SceneKit's CubeMesh, the same mesh Game's look compares against to measure
        // a dent, and it is scaled by 6 on every axis.
        cube.GetComponent<MeshFilter>().sharedMesh = CubeMesh();
        cube.AddComponent<MeshDeformer>();
        cube.transform.localScale = Vector3.one * 6;

        var canvas = Ui("Canvas", null, typeof(MainMenuController), typeof(DeviceOrientationController), typeof(MenuMusicController),
            typeof(ButtonSoundController), typeof(PlayGamesController)).transform;
        var menu = canvas.GetComponent<MainMenuController>();
        var sound = canvas.GetComponent<ButtonSoundController>();
        var playGames = canvas.GetComponent<PlayGamesController>();
        canvas.GetComponent<DeviceOrientationController>().Set("mainCamera", camera);
        canvas.GetComponent<MenuMusicController>().Set("sceneTransition", navigator.GetComponent<SceneTransition>());

        var coins = MakeText(canvas, "Coins", "0", false).gameObject.AddComponent<CoinController>();
        // The four buttons that leave the menu are kept together for the listener added after the
        // settings panel exists. Classic and Arcade call the menu's analytics method first, then
        // navigate.
        var leave = new[]
        {
            MakeButton(canvas, "Classic", "Classic", menu.ClassicAnalytics, navigator.GoToLevelSelect),
            MakeButton(canvas, "Arcade", "Arcade", menu.ArcadeAnalytics, navigator.GoToArcadeSelect),
            MakeButton(canvas, "Shop", "Shop", navigator.GoToCustomizationMenu),
            MakeButton(canvas, "Location", "Location", navigator.GoToLocationSelect)
        };
        // Plays the select sound, then shows the leaderboards.
        MakeButton(canvas, "Leaderboards", "Leaderboards", () => sound.PlaySound("Select"), playGames.ShowAllLeaderboards);

        var loading = Loading(canvas);
        // Sign-in is a holder with ButtonToggle and SignInButton; its inner button only plays a
        // sound, while SignInButton gets the loading screen.
        var signIn = Ui("SignIn", canvas, typeof(ButtonToggle), typeof(SignInButton));
        signIn.GetComponent<SignInButton>().Set("loadingScreen", loading);
        MakeButton(signIn.transform, "Sign In", "Sign In", () => sound.PlaySound("Select")).gameObject.AddComponent<ButtonAnimation>();

        // The toggler opens its panel through an added click listener. The panel is handed to it
        // only after Settings has built it, and the Close button inside calls ClosePanel.
        var toggler = MakeButton(canvas, "Settings", "Settings").gameObject.AddComponent<PanelToggler>();
        toggler.GetComponent<Button>().onClick.AddListener(toggler.OpenPanel);
        // One overlay, with its image off, is handed to both panels' animations.
        var overlay = Ui("Overlay", canvas, typeof(Image), typeof(PanelToggle));
        overlay.GetComponent<Image>().enabled = false;
        var settings = Settings(canvas, overlay.GetComponent<PanelToggle>(), menu, sound);
        // The language buttons' list is shared: emptied when the menu is left, as the shop's Back
        // does for its categories.
        var language = settings.GetComponentInChildren<LanguageButton>(true);
        foreach (var button in leave)
            button.onClick.AddListener(language.ResetList);
        toggler.Set("panel", settings);
        MakeButton(settings.transform, "Close", "Close", toggler.ClosePanel);

        var banner = Ui("Banner", canvas, typeof(AdMobBanner)).GetComponent<AdMobBanner>();
        // More Coins both opens its panel and loads the banner ad, in that order.
        var coinsToggler = MakeButton(canvas, "MoreCoins", "More Coins").gameObject.AddComponent<PanelToggler>();
        coinsToggler.GetComponent<Button>().onClick.AddListener(coinsToggler.OpenPanel);
        coinsToggler.GetComponent<Button>().onClick.AddListener(banner.LoadAd);
        var moreCoins = MoreCoins(canvas, overlay.GetComponent<PanelToggle>(), coins, loading);
        coinsToggler.Set("panel", moreCoins);
        MakeButton(moreCoins.transform, "Close", "Close", coinsToggler.ClosePanel);
        menu.Set("panels", new[] { settings, moreCoins });
    }

    /// <summary>
    /// The loading screen, off: its label and the nine squares of the loading animation.
    /// </summary>
    private static GameObject Loading(Transform canvas)
    {
        var loading = Ui("LoadingScreen", canvas);
        loading.SetActive(false);
        MakeText(loading.transform, "Loading", "Loading");
        var squares = Ui("LoadingAnimation", loading.transform, typeof(LoadingAnimation)).transform;
        // Nine squares are made, Square0 to Square8, each with its own LoadingAnimationElement.
        for (int i = 0; i < 9; i++)
            Ui("Square" + i, squares, typeof(Image), typeof(LoadingAnimationElement));
        return loading;
    }

    /// <summary>
    /// The more coins panel, closed: a rewarded video, a social button and removing ads for coins.
    /// </summary>
    private static GameObject MoreCoins(Transform canvas, PanelToggle overlay, CoinController coins, GameObject loading)
    {
        // The panel carries its animation, the coin logic and the rewarded video together, and it
        // starts off.
        var panel = Ui("MoreCoinsPanel", canvas, typeof(PanelAnimation), typeof(MoreCoinsPanel), typeof(RewardedVideoController));
        panel.SetActive(false);
        panel.GetComponent<PanelAnimation>().Set("panel", overlay);
        var moreCoins = panel.GetComponent<MoreCoinsPanel>().Set("coinController", coins);
        var rewarded = panel.GetComponent<RewardedVideoController>();

        // The watch button's controller is given the button's own text, searched including
        // inactive objects. The video controller then gets the loading screen, the panel and that
        // controller.
        var watch = MakeButton(panel.transform, "Watch", "Watch", rewarded.Watch).gameObject;
        var watchButton = watch.AddComponent<WatchButtonController>().Set("label", watch.GetComponentInChildren<Text>(true));
        rewarded.Set("loadingScreen", loading).Set("moreCoins", moreCoins).Set("watchButton", watchButton);

        // Follow adds 50 coins at once when clicked; its SocialMoreCoinsButton uses index 0.
        var social = MakeButton(panel.transform, "Follow", "Follow Us", () => moreCoins.AddCoinsWithoutDelay(50)).gameObject;
        social.AddComponent<ButtonToggle>();
        social.AddComponent<SocialMoreCoinsButton>().Set("index", 0);

        var removeAds = MakeButton(panel.transform, "RemoveAds", "Remove Ads").gameObject;
        var price = MakeText(removeAds.transform, "Price", "", false).gameObject.AddComponent<PriceSetter>();
        // Remove Ads gets a ButtonToggle and a price text with an empty starting string for its
        // PriceSetter.
        removeAds.AddComponent<RemoveAds>().Set("buttonToggle", removeAds.AddComponent<ButtonToggle>())
            .Set("moreCoinsPanel", moreCoins).Set("priceSetter", price);
        return panel;
    }

    /// <summary>
    /// The settings panel, closed: music and sound switches, orientation, languages and credits.
    /// </summary>
    private static GameObject Settings(Transform canvas, PanelToggle overlay, MainMenuController menu, ButtonSoundController sound)
    {
        var panel = Ui("SettingsPanel", canvas, typeof(PanelAnimation));
        panel.SetActive(false);
        var icon = Ui("SettingsIcon", panel.transform, typeof(Image));
        icon.SetActive(false);
        var animation = panel.GetComponent<PanelAnimation>().Set("icon", icon).Set("panel", overlay);

        var audio = Ui("Audio", panel.transform, typeof(AudioToggleController)).GetComponent<AudioToggleController>();
        AudioToggle(audio.transform, "Music", audio.ToggleMusic);
        AudioToggle(audio.transform, "Sound", audio.ToggleSound);

        var rotate = Ui("AutoRotate", panel.transform, typeof(AutoRotate));
        var orientation = MakeButton(rotate.transform, "Orientation", "Auto Rotate", () => sound.PlaySound("Select"));
        rotate.GetComponent<AutoRotate>().Set("autoRotate", Asset<Sprite>("Auto Rotate")).Set("portrait", Asset<Sprite>("Portrait"))
            .Set("icon", Ui("Icon", orientation.transform, typeof(Image)).GetComponent<Image>());

        MakeText(panel.transform, "Language", "Language");
        var languages = Ui("Languages", panel.transform).transform;
        // Each language gets a holder with its button and a Shade image. The labels are written in
        // their own language, and only the Arabic one gets an ArabicTextFixer, which is given the
        // settings panel's animation.
        foreach (var (language, label) in new[] { ("English", "English"), ("Arabic", "العربية"), ("French", "Français") })
        {
            var holder = Ui(language, languages, typeof(LanguageButton)).transform;
            var text = MakeText(MakeButton(holder, language, null).transform, "Label", label, false);
            Ui("Shade", holder, typeof(Image));
            if (language == "Arabic")
                text.gameObject.AddComponent<ArabicTextFixer>().Set("panel", animation);
        }

        // The credits text starts hidden and the menu keeps it; the Credits button plays a sound,
        // then calls ToggleCredits.
        var credits = MakeText(panel.transform, "CreditsText", "Thank you for playing!").gameObject;
        credits.SetActive(false);
        menu.Set("credits", credits);
        MakeButton(panel.transform, "Credits", "Credits", () => sound.PlaySound("Select"), menu.ToggleCredits);
        return panel;
    }

    /// <summary>
    /// A switch shown on: its handle rects, the On and Off marks, the button's colour.
    /// </summary>
    private static void AudioToggle(Transform parent, string name, UnityEngine.Events.UnityAction toggle)
    {
        var holder = Ui(name + "Toggle", parent, typeof(AudioToggleAnimation));
        MakeText(holder.transform, "Label", name);
        var button = MakeButton(holder.transform, name, null, toggle);
        var image = button.GetComponent<Image>();
        image.color = new Color(139 / 255f, 195 / 255f, 74 / 255f);
        // Full is moved 100 along x while Empty keeps its place, and On is shown while Off is
        // hidden. The animation is handed all of these along with the tinted image.
        var full = Ui("Full", button.transform).GetComponent<RectTransform>();
        full.anchoredPosition = new Vector2(100, 0);
        var off = MakeText(button.transform, "Off", "Off").gameObject;
        off.SetActive(false);
        holder.GetComponent<AudioToggleAnimation>().Set("fullRect", full).Set("emptyRect", Ui("Empty", button.transform).GetComponent<RectTransform>())
            .Set("onImage", MakeText(button.transform, "On", "On").gameObject).Set("offImage", off).Set("image", image);
    }
}
