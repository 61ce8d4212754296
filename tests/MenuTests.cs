/*
 * Drives the game through a Play session's text commands (wait, click, look, key, point, screen)
 * and asserts on the printed output for the main menu's audio switches, orientation, language,
 * panels, deformable cube, mode buttons and missing-language fallback. Every session opens with
 * "wait 2" to get from the splash into the menu. Play.Restart starts the game again while saved
 * choices remain, so most settings are checked both before and after a restart.
 */
using System.Linq;
using ArabicSupport;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The main menu and its settings, played through the host's menu scene.
/// </summary>
public class MenuTests
{
    [Fact]
    public void MusicAndSoundSwitchesOutliveARestart()
    {
        using var play = new Play();
        // Right after the splash the menu music plays at full volume.
        Assert.Contains("Music: Menu (volume 1.0)", play.Run("wait 2", "look"));
        // The look comes before Close so that the Settings labels are printed while the panel is
        // open.
        var off = play.Run("click Settings", "click Music", "click Sound", "look", "click Close");
        Assert.Contains("Music \"OFF\", Sound \"OFF\"", off);
        Assert.DoesNotContain("Music: Menu", off);
        // Close normally plays the Back sound, as the switch-on step below shows, so with sound
        // off closing the panel must stay silent.
        Assert.DoesNotContain("Sound: Back", off);

        // The switches are expected to be stored, so the restarted menu must come up silent with
        // both still reading OFF.
        play.Restart();
        var restarted = play.Run("wait 2", "click Settings", "look");
        Assert.Contains("Music \"OFF\", Sound \"OFF\"", restarted);
        Assert.DoesNotContain("Music: Menu", restarted);
        // Switching both back on restores the menu music and the Back sound on Close.
        var on = play.Run("click Music", "click Sound", "look", "click Close");
        Assert.Contains("Music: Menu (volume 1.0)", on);
        Assert.Contains("Sound: Back", on);
    }

    [Fact]
    public void OrientationButtonFlipsAndItsChoiceIsAppliedAtTheNextStart()
    {
        using var play = new Play();
        // A 1920x1080 landscape screen gives a field of view of 60. After the flip to portrait the
        // sides swap to 1080x1920 and the field of view widens to 88.
        Assert.Contains("Screen: 1920x1080, field of view 60", play.Run("wait 2", "screen 1920 1080", "look"));
        var portrait = play.Run("click Settings", "click Orientation", "look");
        Assert.Contains("Orientation \"PORTRAIT\"", portrait);
        Assert.Contains("Screen: 1080x1920, field of view 88", portrait);

        play.Restart();
        var restarted = play.Run("wait 2", "screen 1920 1080", "click Settings", "look");
        // The landscape screen is set before Settings is opened, yet the saved choice keeps the
        // screen upright from the start.
        Assert.Contains("The screen stays upright (portrait)", restarted);
        Assert.Contains("Orientation \"PORTRAIT\"", restarted);
        // A further press moves the button on from PORTRAIT to AUTO ROTATE.
        Assert.Contains("Orientation \"AUTO ROTATE\"", play.Run("click Orientation", "look"));
    }

    [Fact]
    public void ChosenLanguageRelabelsAtOnceShowsSelectedAndOutlivesARestart()
    {
        using var play = new Play();
        // The expected label is the Arabic text passed through ArabicFixer.Fix, which is the form
        // the menu prints.
        string classic = ArabicFixer.Fix("كلاسيكي");
        var arabic = play.Run("wait 2", "click Settings", "click Arabic", "look");
        Assert.Contains($"Classic \"{classic}\"", arabic);
        Assert.Contains("English, Arabic", arabic);
        // The chosen language's button prints as "(locked)", not clickable, and that is how it
        // shows as selected between its neighbours.
        Assert.Contains("(locked), French", arabic);

        play.Restart();
        var restarted = play.Run("wait 2", "click Settings", "look");
        Assert.Contains($"Classic \"{classic}\"", restarted);
        Assert.Contains("(locked), French", restarted);
        // Picking English relabels the mode buttons in English at once.
        Assert.Contains("Classic, Arcade", play.Run("click English", "look"));
    }

    [Fact]
    public void PanelsOpenAndCloseCreditsToggleAndEscapeQuitsOnlyWithNoPanelOpen()
    {
        using var play = new Play();
        // Credits opens on top of Settings, and Escape is pressed while both panels are open.
        var open = play.Run("wait 2", "click Settings", "click Credits", "look", "key Escape");
        Assert.Contains("Sound: Panel", open);
        Assert.Contains("THANK YOU FOR PLAYING!", open);
        Assert.DoesNotContain("Application quit", open);
        // A second press on Credits hides it again.
        Assert.DoesNotContain("THANK YOU", play.Run("click Credits", "look"));

        // The first Close shuts Settings and plays Back. After that no Close button is shown, so
        // the second click finds nothing.
        var closed = play.Run("click Close", "look", "click Close");
        Assert.Contains("Sound: Back", closed);
        Assert.DoesNotContain("Credits", closed);
        Assert.Contains("No button \"Close\" is shown", closed);

        // More Coins also opens a panel that blocks Escape, and its Close returns to the bare
        // menu.
        Assert.DoesNotContain("Application quit", play.Run("click More Coins", "key Escape", "click Close"));
        // With no panel open, Escape quits and the game ends.
        Assert.Contains("Application quit", play.Run("key Escape"));
        Assert.True(play.Game.HasEnded);
    }

    [Fact]
    public void MenuCubeDentsWhereItIsPressedSpringsBackAndIsPokedEveryTwoAndAHalfSeconds()
    {
        using var play = new Play();
        play.Run("wait 2");
        int pokes = 0;
        // Counts every deformation the input component reports, whether it comes from a press or
        // an automatic poke.
        Object.FindObjectOfType<MeshDeformerInput>().MeshDeformed += () => pokes++;

        // A point near the screen corner misses the cube.
        Assert.Contains("Cube: smooth", play.Run("point 20 20", "look"));
        Assert.Contains("Cube: dented", play.Run("point 400 1100", "look"));
        var original = SceneKit.CubeMesh().vertices;
        var moved = Object.FindObjectOfType<MeshDeformer>().GetComponent<MeshFilter>().sharedMesh.vertices;
        // Finds the vertex that moved furthest from its undeformed position in SceneKit.CubeMesh.
        int most = Enumerable.Range(0, moved.Length).OrderByDescending(i => (moved[i] - original[i]).magnitude).First();
        // That vertex must lie on the negative-z face, at negative x and positive y, where the
        // press at (400, 1100) met the cube.
        Assert.True(original[most].z < -0.4f && original[most].x < 0 && original[most].y > 0, "dent away from the press");

        // Within half a second the dent has sprung back.
        Assert.Contains("Cube: smooth", play.Run("wait 0.5", "look"));
        pokes = 0;
        play.Run("wait 2.5");
        // Over a 2.5 second window the 2.5 second poke fires once, or twice when the window's
        // edges both catch a poke.
        Assert.InRange(pokes, 1, 2);
    }

    [Fact]
    public void ClassicAndArcadeLogTheirEventAndOpenTheirSelect()
    {
        using var play = new Play();
        var classic = play.Run("wait 2", "click Classic");
        // Each mode button logs a button_press event with its GameMode and loads its own select
        // scene.
        Assert.Contains("Analytics: button_press GameMode=Classic", classic);
        Assert.Contains("Scene loaded: LevelSelect", classic);

        // A restart is needed here to get back to the menu for the second button.
        play.Restart();
        var arcade = play.Run("wait 2", "click Arcade");
        Assert.Contains("Analytics: button_press GameMode=Arcade", arcade);
        Assert.Contains("Scene loaded: ArcadeSelect", arcade);
    }

    [Fact]
    public void ALanguageWithoutAFileShowsTheKeys()
    {
        using var play = new Play();
        play.Run("wait 2", "click Settings");
        // German has no text file, so every label falls back to its key.
        Localisation.SetLanguage(SystemLanguage.German);
        Assert.Contains("Texts: 0 | Music | Sound | Language", play.Run("look"));
    }
}
