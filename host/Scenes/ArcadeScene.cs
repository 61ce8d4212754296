using UnityEngine;
using static SceneKit;

/// <summary>
/// The arcade scenes, Arcade1 to Arcade4, one per PlayMode: a level's world with endless walls that
/// speed up, the score, the game-over panel with the leaderboards, and interstitials between runs.
/// </summary>
public static class ArcadeScene
{
    /// <summary>
    /// By PlayMode: Casual runs one shape through the lanes, Double swaps two shapes (its scene gets
    /// the tap tutorial), Rotate turns the shape, Switch switches two shapes.
    /// </summary>
    private static readonly Mechanic[] mechanics = { Mechanic.Lanes, Mechanic.Swap, Mechanic.Rotate, Mechanic.Switch };

    public static void Build(PlayMode mode)
    {
        var player = LevelScene.World(mechanics[(int)mode], out var canvas, out var navigator);
        player.AddComponent<PlayerArcade>();

        var panel = Ui("GameOverPanel", canvas, typeof(PlayGamesController));
        var games = panel.GetComponent<PlayGamesController>();
        MakeText(panel.transform, "ScoreCaption", "Score");
        var finalScore = MakeText(panel.transform, "FinalScore", "0", false);
        MakeText(panel.transform, "BestCaption", "Best");
        var bestScore = MakeText(panel.transform, "BestScore", "0", false);
        MakeButton(panel.transform, "Restart", null, navigator.RestartLevel);
        MakeButton(panel.transform, "Menu", null, navigator.GoToArcadeSelect);
        MakeButton(panel.transform, "Leaderboard", null, games.ShowLeaderboard);
        MakeButton(panel.transform, "Leaderboards", "Leaderboards", games.ShowAllLeaderboards);
        panel.SetActive(false);
        player.GetComponent<PlayerController>().Set("gameOverPanel", panel);

        MakeText(canvas, "Score", "0", false).gameObject.AddComponent<Score>()
            .Set("finalScoreLabel", finalScore).Set("bestScorelabel", bestScore);

        var ads = Ui("InterstitialAd", canvas, typeof(PanelToggler), typeof(InterstitialAdController));
        var loading = Ui("LoadingScreen", canvas);
        MakeText(loading.transform, "Label", "Loading");
        loading.SetActive(false);
        var popup = Ui("NoAdsPanel", canvas, typeof(PanelAnimation));
        var removeAds = MakeButton(popup.transform, "RemoveAds", "Remove Ads").gameObject;
        removeAds.AddComponent<RemoveAds>().Set("buttonToggle", removeAds.AddComponent<ButtonToggle>());
        MakeButton(popup.transform, "Close", "Close", ads.GetComponent<PanelToggler>().ClosePanel);
        popup.SetActive(false);
        ads.GetComponent<PanelToggler>().Set("panel", popup);
        ads.GetComponent<InterstitialAdController>().Set("loadingScreen", loading).Set("popupPanel", ads.GetComponent<PanelToggler>());
    }
}
