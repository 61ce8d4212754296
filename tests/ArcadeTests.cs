/*
 * Drives the arcade modes through the Play host with text commands and reads the game back from
 * the text that "look" prints. Start opens a mode from the menu. Fits parses the look text to
 * decide whether every wall ahead matches a shape in its lane. FitThenHit builds on Fits to end a
 * Casual run with score 1, and the tests then check the score and best banner, the best kept per
 * mode and across restarts, the leaderboard after sign-in, and when interstitials appear, which
 * network shows them and when the Remove Ads popup replaces them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The arcade modes: mechanics, score, best scores, leaderboards and interstitials.
/// </summary>
public class ArcadeTests
{
    private static string Start(Play play, string mode) => play.Run("wait 2", "click Arcade", "click " + mode, "look");

    /// <summary>
    /// Every wall ahead has a shape with its holes in its lane.
    /// </summary>
    private static bool Fits(string look)
    {
        // The lane may be negative and is one digit; the row is ignored. A match on "lane -1, row
        // 0: holes X" fits only if the look also contains "in lane -1: X". With no walls the Count
        // check makes the result false.
        var walls = Regex.Matches(look, @"lane (-?\d), row \d: holes (\S+)");
        return walls.Count > 0 && walls.All(w => look.Contains($"in lane {w.Groups[1].Value}: {w.Groups[2].Value}"));
    }

    /// <summary>
    /// Casual: fits the tutorial wall, then misses the next one, ending with score 1.
    /// </summary>
    private static string FitThenHit(Play play)
    {
        play.Run("swipe left", "wait 3.5");
        // If the shape already fits the next wall, the swipe right moves it out of that lane, so
        // the run ends on a hit with only the first fit counted.
        if (Fits(play.Run("look")))
            play.Run("swipe right");
        return play.Run("wait 4", "look");
    }

    [Fact]
    public void AModeStartsFromArcadeSelectAndAFitRaisesScoreAndSpeed()
    {
        using var play = new Play();
        string look = Start(play, "Casual");
        Assert.Contains("Scene: Arcade1", look);
        // Up to three swipes left are tried until the walls ahead fit. The last look is passed as
        // the failure message.
        for (int i = 0; i < 3 && !Fits(look); i++)
            look = play.Run("swipe left", "look");
        Assert.True(Fits(look), look);
        // The trailing newline keeps a score such as 10 from matching.
        Assert.Contains("Texts: 1\n", play.Run("wait 3", "look"));
        play.Run("wait 1");
        var player = Object.FindObjectOfType<PlayerController>();
        Assert.True(player.ForwardSpeed > player.StartForwardSpeed);
    }

    [Fact]
    public void HitShowsFinalAndBestPerModeKeptOverWorseRunsAndRestart()
    {
        using var play = new Play();
        Start(play, "Casual");
        Assert.Contains("SCORE | 1 | BEST | 1", FitThenHit(play));
        // Restart starts a new run at score 0 while the best of 1 stays.
        Assert.Contains("SCORE | 0 | BEST | 1", play.Run("click Restart", "wait 5", "look"));
        // A full restart of the host still shows BEST 1, so the best is saved and not only held in
        // memory.
        play.Restart();
        Start(play, "Casual");
        Assert.Contains("SCORE | 0 | BEST | 1", play.Run("wait 5", "look"));
        Assert.Contains("Scene: ArcadeSelect", play.Run("click Menu", "look"));
        // The mode reached through Switch shows BEST 0, so each mode keeps its own best.
        Assert.Contains("SCORE | 0 | BEST | 0", play.Run("click Switch", "wait 5", "look"));
    }

    [Fact]
    public void AfterSignInTheModesBoardShowsTodaysBest()
    {
        using var play = new Play();
        play.Run("wait 2", "click Sign In");
        Start(play, "Casual");
        Assert.Contains("SCORE | 1", FitThenHit(play));
        Assert.Contains("LEADERBOARD_ID_CASUAL: Player 1", play.Run("click Leaderboards"));
        play.Run("click Restart", "wait 5");
        Assert.Equal(1, Score.TodayBestScore);
        Assert.Contains("Leaderboard LEADERBOARD_ID_CASUAL: Player 1", play.Run("click Leaderboard"));
    }

    [Fact]
    public void InterstitialShowsAtAHitOnce85SecondsHavePassed()
    {
        using var play = new Play();
        Start(play, "Casual");
        Assert.DoesNotContain("Ad shown", play.Run("wait 5"));
        // The mode runs for 5 + 81 = 86 seconds, past 85, so the hit after the Restart shows an
        // interstitial.
        Assert.Contains("Ad shown: interstitial", play.Run("wait 81", "click Restart", "wait 5"));
        // A hit soon after the last interstitial shows none.
        Assert.DoesNotContain("Ad shown", play.Run("click Restart", "wait 5"));
    }

    [Fact]
    public void InterstitialsAlternateProvidersThenThePopupShows()
    {
        using var play = new Play();
        Start(play, "Casual");
        string shown = "";
        for (int i = 0; i < 3; i++)
        {
            shown += play.Printed(Object.FindObjectOfType<InterstitialAdController>().ShowAdImmediately);
            Object.FindObjectOfType<MainNavigator>().RestartLevel();
            play.Run("wait 1");
        }
        var providers = Regex.Matches(shown, @"Ad shown: interstitial \(([^)]+)\)").Select(m => m.Groups[1].Value);
        // Successive interstitials alternate between AdMob and Unity Ads.
        Assert.Equal(new[] { "AdMob", "Unity Ads", "AdMob" }, providers);
        var ads = Object.FindObjectOfType<InterstitialAdController>();
        // These two, added to the three above, make five shown interstitials. The sixth call below
        // prints nothing, and the Remove Ads popup appears instead.
        Assert.Equal(2, Regex.Matches(play.Printed(ads.ShowAdImmediately) + play.Printed(ads.ShowAdImmediately), "Ad shown").Count);
        Assert.DoesNotContain("Ad shown", play.Printed(ads.ShowAdImmediately));
        Assert.Contains("RemoveAds \"REMOVE ADS\"", play.Run("wait 2", "look"));
    }

    [Fact]
    public void NoInterstitialOnceAdsAreRemoved()
    {
        using var play = new Play();
        RemoveAds.NoAds = true;
        Start(play, "Casual");
        // With NoAds set before the mode starts, even a direct call prints nothing.
        Assert.Empty(play.Printed(Object.FindObjectOfType<InterstitialAdController>().ShowAdImmediately));
        Assert.DoesNotContain("Ad shown", play.Run("wait 86", "click Restart", "wait 5"));
    }
}
