using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host with fresh PlayerPrefs and keeps what it prints.
/// </summary>
public class Play : IDisposable
{
    private readonly StringWriter output = new StringWriter { NewLine = "\n" };
    private readonly TextWriter console = Console.Out;
    private readonly string prefs = Path.GetTempFileName();
    public Game Game;

    public Play()
    {
        Console.SetOut(output);
        Restart();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands) => Printed(() => Array.ForEach(commands, Game.Run));

    /// <summary>Runs the action and returns what it printed.</summary>
    public string Printed(Action action)
    {
        output.GetStringBuilder().Clear();
        action();
        return output.ToString();
    }

    /// <summary>
    /// Starts the program again on the same PlayerPrefs file; like a new process, it keeps nothing else.
    /// </summary>
    public void Restart()
    {
        PlayerPrefs.FilePath = prefs;
        void Set(Type type, string field, object value) => type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        Set(typeof(Score), "todayBestScores", Enum.GetValues<PlayMode>().ToDictionary(m => m, m => 0));
        foreach (var type in new[] { typeof(InterstitialAdController), typeof(RewardedVideoController) })
            Set(type, "previousAdProvider", AdProvider.UnityAds);
        Set(typeof(InterstitialAdController), "timer", 0f);
        Set(typeof(InterstitialAdController), "adCount", 0);
        Set(typeof(RewardedVideoController), "adMobVideoAd", null);
        foreach (var type in new[] { typeof(GridButtonController<CategoryButtonController>), typeof(GridButtonController<LanguageButton>) })
        {
            Set(type, "buttons", new List<UnityEngine.UI.Button>());
            Set(type, "images", new List<GameObject>());
        }
        foreach (var field in new[] { "isPlaying", "isPaused" })
            Set(typeof(MenuMusicController), field, false);
        foreach (var field in new[] { "ownedFlags", "ownedSpecial" })
            Set(typeof(CustomizationController), field, null);
        Set(typeof(PlayGamesController), "isInitialized", false);
        Set(typeof(MusicPlayer), "nextTrack", "Tilt_");
        Set(typeof(MusicPlayer), "playtime", 0f);
        typeof(ArcadeSelect).GetProperty("PlayMode").SetValue(null, PlayMode.Casual);
        MaterialController.Materials = new List<Material>();
        ObjectPool.Reset();
        // Loads the saved language as Localisation's static constructor does, for the new objects only.
        Set(typeof(Localisation), "LanguageChanged", null);
        Localisation.SetLanguage((SystemLanguage)PlayerPrefs.GetInt("Language", (int)Application.systemLanguage));
        // The stand-in Play Games platform is one object: forget its scores and sign-in.
        var games = PlayGamesPlatform.Instance;
        ((IDictionary)typeof(Local).GetField("scores", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(games)).Clear();
        games.localUser.GetType().GetProperty("authenticated").SetValue(games.localUser, false);
        Social.Active = new Local();
        Game = new Game();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
