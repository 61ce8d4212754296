using System.Linq;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The first scene: the services that come up once and stay (audio, store), the platform's
/// sign-in, and the splash that goes on to the main menu.
/// </summary>
public static class SplashScene
{
    /// <summary>
    /// Every clip the scripts play by name, with its length in seconds.
    /// </summary>
    private static readonly (string name, int seconds)[] clips =
    {
        ("Menu", 60), ("Tilt_Intro", 8), ("Tilt_Loop", 60), ("City_Intro", 8), ("City_Loop", 60),
        ("Select", 1), ("Select2", 1), ("Select3", 1), ("Panel", 1), ("Back", 1), ("Toggle", 1), ("Wrong", 1),
        ("Coins", 1), ("Coin", 1), ("UI Cube", 1), ("Fit", 1), ("Hit", 1), ("Rotation", 1), ("Switch", 1), ("Swap", 1),
        ("Change Shape", 1), ("Change Shape 2", 1), ("Collectible Spawned", 1), ("Collectible", 1)
    };

    public static void Build()
    {
        var navigator = Navigator();
        Make("Splash", null, typeof(SplashScreenController)).GetComponent<SplashScreenController>().Set("navigator", navigator);
        Make("AudioController", null, typeof(AudioController)).GetComponent<AudioController>()
            .Set("clips", clips.Select(c => AudioClip.Create(c.name, c.seconds * 44100, 2, 44100, false)).ToArray());
        Make("IAPController", null, typeof(IAPController));
        Make("PlayGamesController", null, typeof(PlayGamesController));
    }
}
