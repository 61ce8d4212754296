/*
 * Plays the splash, the More Coins panel and Remove Ads through the Play host. The tests check the
 * printed output, the live objects and the values kept in PlayerPrefs. Some tests write
 * PlayerPrefs keys before a Restart to set up saved state, such as the coin count or the time the
 * rewarded videos were used up. LoadingProbe watches focus changes to count loading squares while
 * an ad has the focus. StandInStore.PaysPurchases is turned on for one test and always turned back
 * off in its finally block, because other tests expect purchases to fail.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The splash, the banner, the more coins panel and removing ads, played through the host.
/// </summary>
public class CoinsAdsTests
{
    [Fact]
    public void SplashLogsTheCoinsAndStartsTheServicesOnce()
    {
        using var play = new Play();
        PlayerPrefs.SetInt("Coins", 70);
        // The coin count is written before the Restart, so the splash logs 70.
        Assert.Contains("Analytics: number_of_coins coinsCount=70", play.Printed(play.Restart));
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        play.Run("wait 2", "click Classic");
        // After moving to another scene there is still just one AudioController and one
        // IAPController.
        Assert.Single(Object.FindObjectsOfType<AudioController>());
        Assert.Single(Object.FindObjectsOfType<IAPController>());
    }

    [Fact]
    public void BannerLoadsWhenTheMoreCoinsPanelOpens()
    {
        using var play = new Play();
        var opened = play.Run("wait 2", "click More Coins");
        Assert.Contains("Ad shown: banner (AdMob)", opened);
        Assert.Contains("Analytics: ad_offer rewarded=False, network=AdMob, placement_id=Banner", opened);
    }

    /// <summary>
    /// Counts the loading squares shown while an ad has the focus.
    /// </summary>
    private class LoadingProbe : MonoBehaviour
    {
        /// <summary>
        /// This is static, so the test reads it after the probe object is gone from view. It is
        /// reset to 0 before each use.
        /// </summary>
        public static int Squares;

        private void OnApplicationFocus(bool focus)
        {
            // The count is taken only when the focus is lost, which is the moment an ad takes
            // over.
            if (!focus)
                Squares = Object.FindObjectsOfType<LoadingAnimationElement>().Length;
        }
    }

    [Fact]
    public void RewardedVideoPaysFiftyAndTurnsToLaterAfterThreeUntilTwentyThreeHoursPass()
    {
        using var play = new Play();
        play.Run("wait 2");
        new GameObject("Probe").AddComponent<LoadingProbe>();
        LoadingProbe.Squares = 0;
        var first = play.Run("click More Coins", "click Watch", "look");
        Assert.Equal(9, LoadingProbe.Squares);
        Assert.Contains("Ad shown: rewarded video", first);
        Assert.Contains("Texts: 50", first);

        // Three watches pay 50 each, 150 in all. They use both AdMob and Unity Ads, and afterwards
        // the button turns to a locked LATER.
        var three = play.Run("click Watch", "click Watch", "look");
        Assert.Contains("(AdMob)", first + three);
        Assert.Contains("(Unity Ads)", first + three);
        Assert.Contains("Texts: 150", three);
        Assert.Contains("Watch \"LATER\" (locked)", three);

        play.Restart();
        Assert.Contains("Watch \"LATER\" (locked)", play.Run("wait 2", "click More Coins", "look"));

        // With the saved time 22 hours back the button stays locked. With it 24 hours back (below)
        // one more watch pays, raising 150 to 200.
        PlayerPrefs.SetString("SavedTime", DateTime.UtcNow.AddHours(-22).ToString());
        play.Restart();
        Assert.Contains("Watch \"LATER\" (locked)", play.Run("wait 2", "click More Coins", "look"));

        PlayerPrefs.SetString("SavedTime", DateTime.UtcNow.AddHours(-24).ToString());
        play.Restart();
        Assert.Contains("Texts: 200", play.Run("wait 2", "click More Coins", "click Watch", "look"));
    }

    [Fact]
    public void UsedSocialButtonStaysOffAfterARestart()
    {
        using var play = new Play();
        play.Run("wait 2", "click More Coins");
        // A second social button, started beside the first, keeps the first one's saved bit.
        var like = SceneKit.MakeButton(Object.FindObjectOfType<MoreCoinsPanel>().transform, "Like", "Like Us").gameObject;
        like.AddComponent<ButtonToggle>();
        like.AddComponent<SocialMoreCoinsButton>().Set("index", 1);
        // The first Follow Us click pays 50 and locks the button. The second click after the look
        // is only reported as locked.
        var used = play.Run("wait 0.1", "click Follow Us", "look", "click Follow Us", "click Like Us");
        Assert.Contains("Texts: 50", used);
        Assert.Contains("Follow \"FOLLOW US\" (locked)", used);
        Assert.Contains("Button \"Follow Us\" is locked", used);

        play.Restart();
        // The lock on the social button is saved and survives a restart.
        Assert.Contains("Follow \"FOLLOW US\" (locked)", play.Run("wait 2", "click More Coins", "look"));
    }

    [Fact]
    public void PaidRemoveAdsAddsAThousandCoinsTurnsOffAndStopsTheBannerForGood()
    {
        using var play = new Play();
        StandInStore.PaysPurchases = true;
        try
        {
            var paid = play.Run("wait 2", "click More Coins", "click Remove Ads", "look");
            Assert.Contains("Sound: Coins", paid);
            Assert.Contains("Texts: 1000", paid);
            Assert.Contains("RemoveAds \"REMOVE ADS 0.99 USD\" (locked)", paid);
            // After the purchase, reopening the panel loads no banner.
            Assert.DoesNotContain("Ad shown: banner", play.Run("click Close", "click More Coins"));

            play.Restart();
            var restarted = play.Run("wait 2", "click More Coins", "look");
            Assert.DoesNotContain("Ad shown: banner", restarted);
            Assert.Contains("(locked), Close", restarted);
        }
        finally
        {
            // This is reset even when an assertion fails, so later tests see unpaid purchases.
            StandInStore.PaysPurchases = false;
        }
    }
}
