using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLeadsToTheMainMenuAndUnknownButtonsAreRefused()
    {
        using var play = new Play();
        Assert.Contains("Scene: Splash", play.Run("look"));
        var menu = play.Run("wait 2", "look", "click Nothing");
        Assert.Contains("Scene: MainMenu", menu);
        Assert.Contains("Classic", menu);
        Assert.Contains("No button \"Nothing\" is shown", menu);
        play.Run("quit");
        Assert.True(play.Game.HasEnded);
    }
}
