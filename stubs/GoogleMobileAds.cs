// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): an ad loads when requested and shows when asked,
// printing one line; a full-screen ad takes the focus from the app while it shows.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Console.WriteLine("Mobile ads initialised: " + appId);
        }
    }

    public class BannerView
    {
        /// <summary>
        /// Raised when the player taps the banner, which no command here does.
        /// </summary>
        public event EventHandler<EventArgs> OnAdOpening { add { } remove { } }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Ad shown: banner (AdMob)");
        }

        public void Destroy()
        {
        }
    }

    /// <summary>
    /// A full-screen ad: loaded on request, it shows once, taking the focus from the app while it plays.
    /// </summary>
    public abstract class FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdOpening;
        private protected bool loaded;

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            UnityEngine.Application.SendFocus(false);
            Play();
            UnityEngine.Application.SendFocus(true);
        }

        private protected abstract void Play();
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void Destroy()
        {
            loaded = false;
        }

        private protected override void Play()
        {
            Console.WriteLine("Ad shown: interstitial (AdMob)");
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        private protected override void Play()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            Console.WriteLine("Ad shown: rewarded video (AdMob)");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
