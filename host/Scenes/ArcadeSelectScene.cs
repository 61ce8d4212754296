using static SceneKit;

/// <summary>
/// The ArcadeSelect scene: a button per mode, each stopping the menu music and starting its mode.
/// </summary>
public static class ArcadeSelectScene
{
    public static void Build()
    {
        var navigator = Navigator();
        var canvas = Ui("Canvas", null, typeof(ArcadeSelect), typeof(MenuMusicController), typeof(ButtonSoundController)).transform;
        var music = canvas.GetComponent<MenuMusicController>().Set("sceneTransition", navigator.GetComponent<SceneTransition>());
        var arcade = canvas.GetComponent<ArcadeSelect>().Set("sceneTransition", navigator.GetComponent<SceneTransition>());
        foreach (PlayMode mode in new[] { PlayMode.Casual, PlayMode.Double, PlayMode.Rotate, PlayMode.Switch })
            MakeButton(canvas, mode.ToString(), mode.ToString(), music.StopMusic, () => arcade.Play((int)mode));

        var sound = canvas.GetComponent<ButtonSoundController>();
        MakeButton(canvas, "Back", "Back", () => sound.PlaySound("Back"), navigator.GoToMainMenu);
    }
}
