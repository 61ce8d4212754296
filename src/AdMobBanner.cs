/*
 * Shows a bottom smart banner from AdMob unless the player has bought ad removal, and reports
 * offers and clicks to Unity Analytics. Start builds the banner view and its request but loads
 * nothing. LoadAd must be called afterwards to fetch and show the banner, and OnDestroy releases
 * the native view.
 */
using UnityEngine;
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

public class AdMobBanner : MonoBehaviour {
    private const string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private BannerView bannerView;
    private AdRequest request;

    /// <summary>
    /// Test device id that the interstitial and rewarded wrappers also use when they build their
    /// requests.
    /// </summary>
    public static string DeviceId {
        get {
            return "YOUR_TEST_DEVICE_ID";
        }
    }

    public void Start() {
        if (RemoveAds.NoAds) {
            return;
        }
        RequestBanner();
    }

    void OnDestroy() {
        if (bannerView != null) {
            bannerView.Destroy();
        }
    }

    private void RequestBanner() {
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        bannerView.OnAdOpening += HandleOnAdOpened;

        request = new AdRequest.Builder().AddTestDevice(DeviceId).Build();
    }

    public void LoadAd() {
        if (RemoveAds.NoAds) {
            return;
        }
        // Depends on Start having run RequestBanner, because bannerView and request are set only
        // there.
        bannerView.LoadAd(request);
        AnalyticsEvent.AdOffer(false, AdvertisingNetwork.AdMob, "Banner");
    }

    private void HandleOnAdOpened(object sender, EventArgs e) {
        string eventName = "AdClick";

        Dictionary<string, object> adTypeDictionary = new Dictionary<string, object>();
        adTypeDictionary.Add(AdvertisingNetwork.AdMob.ToString(), "Banner");

        AnalyticsEvent.Custom(eventName, adTypeDictionary);
    }
}
