/*
 * Plays classic levels through Play with a small bot, PlayUntil, which reads each look's output
 * and swipes between lanes toward cubes, coins or walls. Level opens a level by unlocking it in
 * PlayerPrefs and clicking through the menu. Next loads a level directly and wins it. The tests
 * then check the fill bar, missed cubes, coin saving, winning, unlocking, the rate prompt and its
 * limit, the spawn rule counted in walls, and the one-time hint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class PickupsTests
{
    /// <summary>
    /// Plays the level from look: runs into each collectible cube (beside it for the spawns listed in
    /// miss, counted from 1), else into the next coin's or the wall's lane, until done holds for a step's output.
    /// Returns all that was printed.
    /// </summary>
    private static string PlayUntil(Play play, Func<string, bool> done, params int[] miss)
    {
        var all = new StringBuilder();
        int spawns = 0;
        // The loop is capped at 3000 looks. If that runs out, the tail of the output is thrown as
        // an exception.
        for (int i = 0; i < 3000; i++)
        {
            string look = play.Run("look");
            var cube = Regex.Match(look, @"Collectible cube \d: lane (-?\d) row \d, (\d+) ahead");
            var coin = Regex.Match(look, @"Coins: \d+, ahead at lane (-?\d)");
            // The wall match captures the lane printed on the line after the Walls heading.
            var wall = Regex.Match(look, @"Walls.*\n\s+lane (-?\d)");
            int me = int.Parse(Regex.Match(look, @"Player: lane (-?\d)").Groups[1].Value);
            // The target lane is picked in order of priority: the collectible cube first, then the
            // next coin, then the wall. With none of them it stays in the player's own lane.
            var to = new[] { cube, coin, wall }.FirstOrDefault(m => m.Success);
            int target = to != null ? int.Parse(to.Groups[1].Value) : me;
            if (cube.Success && miss.Contains(spawns))
                target = target == 1 ? -1 : 1;
            // One swipe moves one lane per step, so a target two lanes away takes two steps. In
            // its own lane the bot waits 0.2 s.
            string step = look + play.Run(target == me ? "wait 0.2" : target > me ? "swipe right" : "swipe left");
            // Spawns are counted from the spawn sound, so the first cube's number is 1 while it is
            // in view.
            spawns += Regex.Matches(step, "Sound: Collectible Spawned").Count;
            all.Append(step);
            if (done(step))
                return all.ToString();
        }
        // Shows at most the last 600 characters, or all of them when fewer were printed.
        throw new Exception("Not done: " + all.ToString(Math.Max(0, all.Length - 600), Math.Min(600, all.Length)));
    }

    private static Play Level(int level)
    {
        var play = new Play();
        // The unlock has to be set before the menu is reached so that the level's button is
        // clickable.
        PlayerPrefs.SetInt("LevelUnlocked" + level, 1);
        play.Run("wait 2", "click Classic", "click Level" + level);
        return play;
    }

    [Fact]
    public void ACubeAppearsAheadAndRunningThroughItFillsTheBar()
    {
        using var play = Level(1);
        string played = PlayUntil(play, s => s.Contains("Bar: 1 of 5"));
        Assert.Contains("Collectible cube 1: lane", played);
        Assert.Contains("Sound: Collectible\n", played);
        // The cube collected is gone half a second later.
        Assert.DoesNotContain("Collectible cube", play.Run("wait 0.5", "look"));
    }

    [Fact]
    public void ALostCubeMarksOnlyTheNextElementMissed()
    {
        using var play = Level(1);
        // Spawn 1 is dodged. The bar then records one missed element, and it keeps exactly that
        // one as later cubes fill it.
        string played = PlayUntil(play, s => s.Contains("Bar: 2 of 5"), 1);
        Assert.Contains("amber (the last one was missed)", played);
        Assert.Contains("Bar: 1 of 5, missed 1\n", played);
        Assert.Contains("Bar: 2 of 5, missed 1\n", played);
    }

    [Fact]
    public void CoinsPickedUpCountUpAndOutliveARestart()
    {
        using var play = Level(1);
        // Runs until the first coin's pickup sound.
        string played = PlayUntil(play, s => s.Contains("Sound: Coin\n"));
        Assert.Contains(", ahead at lane", played);
        Assert.Contains("Coins: 1\n", play.Run("look"));
        // The coin count has to be reloaded after the restart.
        play.Restart();
        Assert.Contains("Coins: 1\n", play.Run("wait 2", "click Classic", "click Level1", "look"));
    }

    [Fact]
    public void TheFifthCubeWinsAndNextOpensTheNextLevel()
    {
        using var play = Level(1);
        PlayUntil(play, s => s.Contains("LEVEL COMPLETE"));
        string won = play.Run("wait 0.5", "look");
        Assert.Contains("Bar: 5 of 5", won);
        // After the win the buttons shrink to Pause and Next, and the walls are cleared within
        // five seconds.
        Assert.Contains("Win effect: 1 ahead of the player", won);
        Assert.Contains("Buttons: Pause, Next\n", won);
        Assert.DoesNotContain("Walls", play.Run("wait 5", "look"));
        Assert.Contains("Scene loaded: Level2", play.Run("click Next", "wait 1"));
        // Next both loads Level2 and stores it as unlocked.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUnlocked2"));
    }

    [Fact]
    public void PastLevel2NextShowsTheRatePromptWhoseRateOpensTheStore()
    {
        // Level 3 is used because the rate prompt only comes after Next past level 2.
        using var play = Level(3);
        PlayUntil(play, s => s.Contains("LEVEL COMPLETE"));
        Assert.Contains("ENJOYING THE GAME? RATE US!", play.Run("click Next", "look"));
        // Rate opens the store's market URL, thanks the player and locks the Rate button.
        string rated = play.Run("click Rate", "look");
        Assert.Contains("Open URL: market://details?id=", rated);
        Assert.Contains("THANK YOU!", rated);
        Assert.Contains("Rate (locked), Close", rated);
        play.Run("wait 1");
        // One second is enough for the prompt's slide animation to finish.
        Assert.True(Object.FindObjectOfType<SlideAnimation>().IsAnimationCompleted);
        Assert.Contains("Scene loaded: Level4", play.Run("click Close", "wait 1"));
    }

    [Fact]
    public void CubesNeedFiveWallsThenTwoMorePerCubeCollected()
    {
        using var play = Level(1);
        var walls = new List<int>();
        int count = 0;
        // The first spawned cube must share this wall's x, sit at height 0 and be 28 units ahead
        // of the player.
        var wall0 = GameObject.FindWithTag("Obstacles").transform.GetChild(0);
        var player = GameObject.FindWithTag("Player").transform;
        // count holds how many walls have become visible so far.
        Object.FindObjectOfType<ObstaclesController>().Visible += () => count++;
        var cube = Object.FindObjectOfType<CubeSpawner>();
        cube.Spawned += () =>
        {
            if (walls.Count == 0)
                Assert.Equal(new Vector3(wall0.localPosition.x, 0, player.position.z + 28), cube.transform.position);
            // Records which wall the cube came with: the next one, one past the visible count.
            walls.Add(count + 1);
        };
        PlayUntil(play, s => walls.Count == 3, 2);
        // The gaps are 5 walls plus 2 for each cube collected. The first cube comes at wall 5. It
        // is collected, so the next needs 7 more, giving 12. Spawn 2 is dodged, the collected
        // count stays at 1, and the third again needs 7, giving 19.
        Assert.Equal(new[] { 5, 12, 19 }, walls);
    }

    /// <summary>
    /// Wins the level and presses Next.
    /// </summary>
    private static string Next(Play play, int level)
    {
        // Loads the level scene directly. The short wait lets it start before the bot plays.
        SceneManager.LoadScene("Level" + level);
        play.Run("wait 0.1");
        PlayUntil(play, s => s.Contains("LEVEL COMPLETE"));
        return play.Run("click Next", "wait 1", "look");
    }

    [Fact]
    public void TheRatePromptStopsAfterThreeDismissals()
    {
        using var play = new Play();
        // Next from level 2 goes straight on to level 3 without a prompt.
        Assert.Contains("Scene loaded: Level3", Next(play, 2));
        // The prompt is dismissed three times, and after that the fourth win goes straight on.
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains("RATE US", Next(play, 3));
            Assert.Contains("Scene loaded: Level4", play.Run("click Close", "wait 1"));
        }
        Assert.Contains("Scene loaded: Level4", Next(play, 3));
    }

    [Fact]
    public void TheCollectHintShowsOnTheFirstCubeOfLevel1OnlyOnce()
    {
        using var play = Level(1);
        const string hint = "COLLECT CUBES TO FILL THE BAR";
        // The hint is not yet in the output up to and including the first pickup, but the next
        // look shows it.
        Assert.DoesNotContain(hint, PlayUntil(play, s => s.Contains("Sound: Collectible\n")));
        Assert.Contains(hint, play.Run("look"));
        // Five seconds later the hint has gone.
        Assert.DoesNotContain(hint, play.Run("wait 5", "look"));

        play.Restart();
        play.Run("wait 2", "click Classic", "click Level1");
        // After the restart the first cube of Level1 no longer brings the hint, so its having been
        // shown is kept.
        Assert.DoesNotContain(hint, PlayUntil(play, s => s.Contains("Sound: Collectible\n")) + play.Run("look"));
    }
}
