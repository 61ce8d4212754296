/*
 * Checks that the game opens on the splash scene and reaches the main menu two seconds later.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLeadsToTheMainMenu()
    {
        using var play = new Play();
        Assert.Contains("Scene: Splash", play.Run("look"));
        var menu = play.Run("wait 2", "look");
        Assert.Contains("Scene: MainMenu", menu);
        Assert.Contains("Classic", menu);
    }
}
