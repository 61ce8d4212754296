/*
 * Wraps one AdMob interstitial. The constructor creates it and starts loading at once, and ShowAd
 * displays it only after loading has finished. Destroy releases the native ad, so the owner calls
 * it when done. Each opening is logged as an "AdClick" analytics event tagged Interstitial.
 */
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

public class AdMobInterstitial {
    private const string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    private InterstitialAd interstitial;

    public AdMobInterstitial() {
        RequestInterstitial();
    }

    public bool IsLoaded {
        get {
            return interstitial.IsLoaded();
        }
    }

    private void RequestInterstitial() {
        interstitial = new InterstitialAd(adUnitId);

        interstitial.OnAdOpening += HandleOnAdOpened;
        
        var request = new AdRequest.Builder().AddTestDevice(AdMobBanner.DeviceId).Build();
        interstitial.LoadAd(request);
    }

    private void HandleOnAdOpened(object sender, EventArgs e) {
        string eventName = "AdClick";

        Dictionary<string, object> adTypeDictionary = new Dictionary<string, object>();
        adTypeDictionary.Add(AdvertisingNetwork.AdMob.ToString(), "Interstitial");

        AnalyticsEvent.Custom(eventName, adTypeDictionary);
    }

    public void Destroy() {
        interstitial.Destroy();
    }

    public void ShowAd() {
        // A call made before loading completes is dropped silently, not queued.
        if (IsLoaded) {
            interstitial.Show();
        }
    }
}
