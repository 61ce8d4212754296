/*
 * Shows a Unity Ads interstitial from the default placement when one is ready. It logs whether the
 * player finished or skipped it, and a failed showing sends no event.
 */
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class UnityAdsInterstitial {
    public UnityAdsInterstitial() {
    }

    /// <summary>
    /// Holds no state: readiness comes straight from the static Advertisement API, so separate
    /// instances all see the same value.
    /// </summary>
    public bool IsLoaded {
        get {
            return Advertisement.IsReady();
        }
    }

    public void ShowAd() {
        if (IsLoaded) {
            ShowOptions options = new ShowOptions {
                resultCallback = HandleShowResult
            };
            Advertisement.Show(options);
        }
    }

    private void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                AnalyticsEvent.AdComplete(false, AdvertisingNetwork.UnityAds, "Interstitial");
                break;
            case ShowResult.Skipped:
                AnalyticsEvent.AdSkip(false, AdvertisingNetwork.UnityAds, "Interstitial");
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
