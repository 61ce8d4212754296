/*
 * Checks the level select and location select screens through Play's text commands: level buttons
 * open or stay locked according to the LevelUnlocked keys in PlayerPrefs, pages slide within their
 * ends, the layout follows the screen, and the chosen location is saved and applied to the level's
 * sky and ground.
 */
using UnityEngine;
using Xunit;

public class SelectTests
{
    [Fact]
    public void LevelSelectStartsAnOpenLevelFollowsTheScreenAndLeadsBack()
    {
        using var play = new Play();
        // Two looks, before and after the landscape screen, print the grid's column and row
        // counts. Back then returns to the main menu.
        var select = play.Run("wait 2", "click Classic", "look", "screen 1920 1080", "look", "click Back", "look");
        // Only Level1 starts open, and later levels show as locked.
        Assert.Contains("Level1 \"1\", Level2 \"2\" (locked)", select);
        Assert.Contains("Grid layout: 2 columns", select);
        Assert.Contains("Grid layout: 2 rows", select);
        Assert.Contains("Scene: MainMenu", select);
        // Level buttons can also be clicked by their shown text, here "1".
        Assert.Contains("Scene loaded: Level1", play.Run("click Classic", "click 1"));
    }

    [Fact]
    public void ALockedLevelDoesNothingUntilTheLevelBeforeIsWon()
    {
        using var play = new Play();
        var locked = play.Run("wait 2", "click Classic", "click Level2", "look");
        // Clicking a locked level leaves the player on the select scene.
        Assert.Contains("Button \"Level2\" is locked", locked);
        Assert.Contains("Scene: LevelSelect", locked);

        // The unlock is written to PlayerPrefs, and the restart makes the select screen read it
        // again.
        PlayerPrefs.SetInt("LevelUnlocked2", 1);
        play.Restart();
        var open = play.Run("wait 2", "click Classic", "look", "click Level2");
        Assert.Contains("Level2 \"2\", Level3 \"3\" (locked)", open);
        Assert.Contains("Scene loaded: Level2", open);
    }

    [Fact]
    public void PagesSlideButNotPastEitherEnd()
    {
        using var play = new Play();
        var first = play.Run("wait 2", "click Classic", "click Left", "look");
        // Left on the first page plays the Wrong sound and stays there, and the dots mark the
        // first page.
        Assert.Contains("Sound: Wrong", first);
        Assert.Contains("Texts: ● | ○", first);
        Assert.Contains("Level1 \"1\"", first);

        var second = play.Run("click Right", "look", "click Right", "look");
        Assert.Contains("Sound: Select3", second);
        Assert.Contains("Sound: Wrong", second);
        Assert.DoesNotContain("Level1 \"1\"", second);
        // Only the text after the last look is checked. The second Right already hit the end, and
        // the last page begins with Level9, which is locked.
        Assert.Contains("Texts: ○ | ●\nButtons: Level9 \"9\" (locked)", second.Substring(second.LastIndexOf("Texts")));

        Assert.Contains("Texts: ● | ○\nButtons: Level1", play.Run("click Left", "look"));
    }

    [Fact]
    public void LocationSelectMarksTheChosenLocationKeptAcrossARestartAndLeadsBack()
    {
        using var play = new Play();
        var choose = play.Run("wait 2", "click Location", "look", "click Right", "click Wood", "look", "click Back", "look");
        // Both location buttons print a check mark, and after Wood is chosen its button shows as
        // locked, which is how the chosen one is marked. The saved index becomes 1.
        Assert.Contains("Concrete \"✓ CONCRETE\" (locked)", choose);
        Assert.Contains("Wood \"✓ WOOD\" (locked)", choose);
        Assert.Contains("Scene: MainMenu", choose);
        Assert.Equal(1, PlayerPrefs.GetInt(DataHelper.LocationIndexKey));

        // The chosen location sets the level's skybox and ground.
        Assert.Contains("Sky: Wood Skybox, ground: Wood\n", play.Run("click Classic", "click 1", "look"));

        play.Restart();
        Assert.Contains("Wood \"✓ WOOD\" (locked)", play.Run("wait 2", "click Location", "wait 1", "look"));
        // Choosing Concrete switches the level back to the Concrete sky and ground.
        Assert.Contains("Sky: Concrete Skybox, ground: Concrete\n", play.Run("click Left", "click Concrete", "click Back", "wait 1", "click Classic", "click 1", "look"));
    }
}
