/*
 * Plays the classic levels through the Play host. Level loads a level scene by name, while other
 * tests go through the menus. The look text is parsed with regular expressions to plan moves. Turn
 * and Taps model a tap turning the 3 by 3 grid that look prints, so a test can work out how many
 * taps bring the player's shape to the middle wall's holes before tapping. The tests cover lane
 * and row moves, hits during a turn, shape changes, two-shape levels, pause and resume, and walls
 * still arriving after the positions are moved back toward the origin.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    private static Play Level(int level)
    {
        var play = new Play();
        // The name, such as "Level9", is matched against the registered scenes by path or by file
        // name.
        SceneManager.LoadScene("Level" + level);
        return play;
    }

    /// <summary>A grid as look prints it, turned a quarter anticlockwise as a tap turns the shape.</summary>
    private static string Turn(string grid)
    {
        var rows = grid.Split('/');
        // Output row i is column 2 - i read from top to bottom. For example "abc/def/ghi" gives
        // "cfi/beh/adg". The grid must be three rows of three characters.
        return string.Join("/", Enumerable.Range(0, 3).Select(i => new string(Enumerable.Range(0, 3).Select(j => rows[j][2 - i]).ToArray())));
    }

    /// <summary>The taps that turn the player's shape into the holes of the middle wall.</summary>
    private static int Taps(string look)
    {
        var shape = Regex.Match(look, @"Shape Player in lane 0: (\S+)").Groups[1].Value;
        var holes = Regex.Match(look, @"lane 0, row 0: holes (\S+)").Groups[1].Value;
        int taps = 0;
        // Four turns bring a grid back to where it started, so at most three are tried. If neither
        // pattern is found, both strings are empty and equal, which gives 0.
        for (; shape != holes && taps < 4; taps++)
            shape = Turn(shape);
        Assert.True(taps < 4, look);
        return taps;
    }

    private static void Tap(Play play, int times)
    {
        for (int i = 0; i < times; i++)
            play.Run("tap");
    }

    [Fact]
    public void LanesLevelFromLevelSelectHitsInTheWrongLaneAndFitsInTheWallsLaneAfterARestart()
    {
        using var play = new Play();
        var look = play.Run("wait 2", "click Classic", "click Level1", "look");
        var shape = Regex.Match(look, @"Player: lane 0, row 0.*\nShape Player in lane 0: (\S+)").Groups[1].Value;
        // The wall with the matching holes is in lane -1, so staying in lane 0 hits it.
        Assert.Contains("lane -1, row 0: holes " + shape, look);
        var hit = play.Run("wait 3", "look");
        Assert.Contains("Sound: Hit", hit);
        Assert.Contains("Screen ripples", hit);
        Assert.DoesNotContain("Sound: Fit", hit);

        // After the restart, one swipe left moves the player into that wall's lane, and the shape
        // fits.
        var fit = play.Run("click Pause", "click Restart", "swipe left", "wait 3", "look");
        Assert.Contains("Scene loaded: Level1", fit);
        Assert.Contains("Sound: Fit", fit);
        Assert.Contains("Walls green", fit);
        Assert.Matches("Music: \\w+_Loop", fit);
    }

    [Fact]
    public void RowsLevelFitsAfterASwipeUp()
    {
        using var play = Level(9);
        Assert.Contains("lane 0, row 1: holes", play.Run("wait 0", "look"));
        Assert.Contains("Sound: Fit", play.Run("swipe up", "wait 3"));
    }

    [Fact]
    public void LookShowsAWallInItsOwnLaneWhileItGrowsIn()
    {
        using var play = Level(1);
        var obstacles = Object.FindObjectOfType<ObstaclesController>();
        var wall = obstacles.transform.GetChild(0);
        int lane = 0;
        string look = null;
        obstacles.Visible += () =>
        {
            // The wall's lane is its local x divided by the lane width, rounded. The look is taken
            // inside the event, while the wall is still growing in.
            lane = Mathf.RoundToInt(wall.localPosition.x / PlayerController.XMoveDistance);
            look = play.Run("look");
        };
        // The loop waits up to 100 seconds for a wall outside lane 0.
        for (int i = 0; i < 100 && lane == 0; i++)
            play.Run("wait 1");
        Assert.Contains($"lane {lane}, row 0: holes", look);
    }

    [Fact]
    public void RotateLevelHitsWhileATurnRunsAtTheWallAndFitsAfterTheRightTaps()
    {
        using var play = Level(3);
        Tap(play, Taps(play.Run("wait 0", "look")));
        // One more tap, timed from the wall's distance so that the wall is checked (1 ahead) in the
        // middle of its turn, which starts when the press is let go and lasts 10 frames.
        var player = Object.FindObjectOfType<PlayerController>();
        bool turning = false;
        // This records whether the turn was still running at the moment of the hit.
        player.GetComponent<CollisionDetector>().Hit += () => turning = !Object.FindObjectOfType<PlayerRotator>().IsRotationCompleted;
        // These are the frames until the wall is 1 unit ahead: the distance divided by the speed
        // per second, times 60. For example, 29 units at speed 10 gives 174 frames.
        float frames = (GameObject.FindWithTag("Obstacles").transform.GetChild(0).position.z - 1 - player.transform.position.z) / player.ForwardSpeed * 60;
        // Invariant formatting keeps a dot as the decimal mark in any culture, so the wait command
        // can read the number.
        var hit = play.Run(System.FormattableString.Invariant($"wait {(frames - Game.SettleFrames - Game.HoldFrames - 6) / 60}"), "tap");
        Assert.Contains("Sound: Hit", hit);
        Assert.DoesNotContain("Sound: Fit", hit);
        Assert.True(turning);

        // The wait brings on the next wall, and the taps computed from its look make the shape
        // fit.
        Tap(play, Taps(play.Run("wait 1.5", "look")));
        Assert.Contains("Sound: Fit", play.Run("wait 3"));
    }

    [Fact]
    public void ChangeLevelHitsWithoutATapAndFitsAfterOne()
    {
        using var play = Level(5);
        Assert.Contains("Sound: Hit", play.Run("wait 3.5"));
        var look = play.Run("wait 1", "tap", "look");
        // After one tap the shape already matches, so no turn taps are needed.
        Assert.Equal(0, Taps(look));
        Assert.Contains("Sound: Fit", play.Run("wait 3"));
    }

    [Fact]
    public void RotatedRandomLevelFitsAfterAChangeAndTurns()
    {
        using var play = Level(6);
        // The first tap changes the shape, and the turn taps are worked out from the look after
        // it.
        Tap(play, Taps(play.Run("wait 0", "tap", "look")));
        Assert.Contains("Sound: Fit", play.Run("wait 3"));
    }

    [Theory]
    [InlineData(7, "Switch")]
    [InlineData(15, "Swap")]
    public void TwoShapeLevelsFitAfterATap(int level, string sound)
    {
        using var play = Level(level);
        // A tap on these levels plays the Switch or Swap sound, and the wall is then fitted.
        var fit = play.Run("wait 0", "tap", "wait 3");
        Assert.Contains("Sound: " + sound, fit);
        Assert.Contains("Sound: Fit", fit);
    }

    [Fact]
    public void PauseStopsTimeMusicAndInputUntilResume()
    {
        using var play = Level(1);
        play.Run("wait 0", "swipe left", "wait 3", "click Pause");
        var z = Regex.Match(play.Run("look"), @"z \d+").Value;
        var paused = play.Run("swipe right", "wait 2", "look");
        // While paused the z value stays the same, so time has stopped.
        Assert.Contains(z, paused);
        Assert.DoesNotContain("Music:", paused);
        var resumed = play.Run("click Resume", "wait 1", "look");
        Assert.DoesNotContain(z, resumed);
        // The swipe right made during the pause was ignored, so the player is still in lane -1.
        Assert.Contains("Player: lane -1", resumed);
        Assert.Matches("Music: \\w+_Loop", resumed);
    }

    [Fact]
    public void WallsFollowThePlayerBackToTheOriginPast1000Units()
    {
        using var play = Level(2);
        var look = play.Run("wait 90", "look");
        // After 90 seconds z is below 1000, so the positions were moved back. The next wall still
        // arrives and either fits or hits.
        Assert.True(int.Parse(Regex.Match(look, @"z (\d+)").Groups[1].Value) < 1000, look);
        Assert.Matches("Sound: (Fit|Hit)", play.Run("wait 5"));
    }
}
