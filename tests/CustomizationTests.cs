/*
 * Tests the shop through the Play host. Shop writes a coin balance to PlayerPrefs and opens the
 * shop. Each test clicks colours, flags and skins, then reads the "Cube wears" line and the Unlock
 * button from the look text. The tests cover too few coins changing nothing, enough coins
 * unlocking a flag for good, a paid skin failing while purchases go unpaid, choices and the
 * reopened category surviving a Restart, the level wearing only owned choices, and the layout
 * following the screen size.
 */
using UnityEngine;
using Xunit;

public class CustomizationTests
{
    /// <summary>
    /// The balance defaults to 0 and is written after the host starts but before the menu is
    /// clicked. The caller owns the returned Play and disposes it with using.
    /// </summary>
    private static Play Shop(int coins = 0)
    {
        var play = new Play();
        PlayerPrefs.SetInt("Coins", coins);
        play.Run("wait 2", "click Shop", "wait 1");
        return play;
    }

    [Fact]
    public void PickingTwoColoursDressesTheCubeWithEach()
    {
        using var play = Shop();
        Assert.Contains("Cube wears: Turquoise", play.Run("look"));
        // The newline keeps a longer list such as "Red, Morocco" from matching.
        Assert.Contains("Cube wears: Red\n", play.Run("click Red", "look"));
        Assert.Contains("Cube wears: Green\n", play.Run("click Green", "look"));
    }

    [Fact]
    public void ALockedFlagPreviewsGreyedAndTooFewCoinsLeaveItLockedAndTheCoinsUntouched()
    {
        using var play = Shop(99);
        var output = play.Run("click Flags", "click Japan", "click Unlock", "look");
        Assert.Contains("Sound: Wrong", output);
        Assert.Contains("Cube wears: White, Japan (greyed)", output);
        Assert.Contains("Unlock \"UNLOCK 100\"", output);
        // The price is 100, one more than the 99 held, so the balance stays unchanged.
        Assert.Equal(99, CoinController.CoinCount);
    }

    [Fact]
    public void EnoughCoinsUnlockTheFlagForGood()
    {
        using var play = Shop(150);
        var output = play.Run("click Flags", "click Morocco", "click Unlock", "look");
        Assert.Contains("item_acquired currency_type=Soft", output);
        Assert.Contains("Cube wears: Red, Morocco\n", output);
        // The look part of the output no longer shows an Unlock button for the flag.
        Assert.DoesNotContain("Unlock \"", output.Substring(output.IndexOf("Scene:")));
        // 150 coins less the 100-coin price leaves 50.
        Assert.Equal(50, CoinController.CoinCount);

        play.Restart();
        // After the restart, picking Morocco again costs nothing, so the balance stays at 50.
        output = play.Run("wait 2", "click Shop", "click Flags", "click Russia", "click Morocco", "look");
        Assert.Contains("Cube wears: Red, Morocco\n", output);
        Assert.Equal(50, CoinController.CoinCount);
    }

    [Fact]
    public void ARestartKeepsTheChoice()
    {
        using var play = Shop();
        play.Run("click DeepBlue", "wait 1");
        play.Restart();
        Assert.Contains("Cube wears: DeepBlue\n", play.Run("wait 2", "click Shop", "wait 1", "look"));
    }

    [Fact]
    public void TheLevelWearsTheLastOwnedChoiceNotALockedPreview()
    {
        using var play = Shop();
        play.Run("click Red", "click Flags", "click Japan", "click Back", "wait 1", "click Classic", "wait 1", "click Level1", "wait 1");
        // The locked Japan flag was only previewed, so the level keeps the last owned choice, Red.
        Assert.Contains("Player wears: Red\n", play.Run("look"));
    }

    [Fact]
    public void ASkinBuyAnswersUnpaidAndTheSkinStaysLocked()
    {
        using var play = Shop();
        var output = play.Run("click Skins", "click Dice", "look", "click Unlock", "look");
        Assert.Contains("Unlock \"UNLOCK 0.99 USD\"", output);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'dice_skin'", output);
        Assert.EndsWith("Cube wears: Dice (greyed)\n", output);
        // The failed purchase leaves ads on.
        Assert.False(RemoveAds.NoAds);
    }

    [Fact]
    public void TheShopReopensOnTheCategoryOfTheSavedChoice()
    {
        using var play = new Play();
        PlayerPrefs.SetInt("Coins", 100);
        PlayerPrefs.SetString("OwnedSpecial", "0,1,0,0,0,0");
        // The "(locked)" mark sits on the category the shop opens on, which follows the saved
        // choice.
        Assert.Contains("Colors (locked), Flags, Skins,", play.Run("wait 2", "click Shop", "wait 1", "look"));
        play.Run("click Flags", "click France", "click Unlock", "click Back", "wait 1", "click Shop", "wait 1");
        Assert.Contains("Colors, Flags (locked), Skins,", play.Run("look"));
        play.Run("click Skins", "click Rubik", "click Back", "wait 1", "click Shop", "wait 1");
        Assert.Contains("Colors, Flags, Skins (locked),", play.Run("look"));
    }

    [Fact]
    public void RestorePurchasesAnswersAsOnAndroid()
    {
        using var play = Shop();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", play.Run("click Restore"));
    }

    [Fact]
    public void TheLayoutFollowsTheOrientation()
    {
        using var play = Shop();
        var cube = Object.FindObjectOfType<CubeTextureAnimation>().transform;
        // The default screen gives a three-row list with the cube at (0, 4, 2). A 1920 by 1080
        // screen gives one row with the cube at (0, 3, 0).
        Assert.Contains("ColorList layout: 3 rows", play.Run("look"));
        Assert.Equal(new Vector3(0, 4, 2), cube.position);
        Assert.Contains("ColorList layout: 1 rows", play.Run("screen 1920 1080", "look"));
        Assert.Equal(new Vector3(0, 3, 0), cube.position);
    }
}
