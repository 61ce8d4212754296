using System;
using static SceneKit;

/// <summary>
/// The ArcadeSelect scene: a button per mode, each stopping the menu music and starting its mode.
/// </summary>
public static class ArcadeSelectScene
{
    public static void Build()
    {
        var navigator = Navigator();
        var transition = navigator.GetComponent<SceneTransition>();
        var canvas = Ui("Canvas", null, typeof(ArcadeSelect), typeof(MenuMusicController), typeof(ButtonSoundController)).transform;
        var music = canvas.GetComponent<MenuMusicController>().Set("sceneTransition", transition);
        var arcade = canvas.GetComponent<ArcadeSelect>().Set("sceneTransition", transition);
        foreach (var mode in Enum.GetValues<PlayMode>())
            MakeButton(canvas, mode.ToString(), mode.ToString(), music.StopMusic, () => arcade.Play((int)mode));

        BackToMenu(canvas, navigator);
    }
}
