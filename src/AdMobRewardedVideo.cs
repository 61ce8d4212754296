/*
 * Wraps AdMob's shared rewarded-video singleton. The constructor subscribes handlers to it and
 * starts a load. ShowAd stores a callback that runs when AdMob reports the reward. The start,
 * reward and opening events each send an analytics event. RequestRewardedVideo is public so the
 * caller can load the next video after each reward.
 */
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

public class AdMobRewardedVideo {
    private const string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
    private RewardBasedVideoAd rewardBasedVideo;
    private Action adRewarded;
    private bool requestAd;

    public AdMobRewardedVideo() {
        // Every instance gets the same singleton, so each new instance adds another set of
        // handlers to it. The rewarded controller keeps a single static instance for this reason.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpening;

        RequestRewardedVideo();
    }

    public bool IsLoaded {
        get {
            return rewardBasedVideo.IsLoaded();
        }
    }

    public void RequestRewardedVideo() {
        var request = new AdRequest.Builder().AddTestDevice(AdMobBanner.DeviceId).Build();
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void ShowAd(Action action) {
        if (IsLoaded) {
            // The callback stays stored after it runs and is replaced only by the next successful
            // ShowAd.
            adRewarded = action;
            rewardBasedVideo.Show();
        }
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward e) {
        OnAdRewarded();
        AnalyticsEvent.AdComplete(true, AdvertisingNetwork.AdMob, "RewardedVideo");
    }

    private void HandleRewardBasedVideoStarted(object sender, EventArgs e) {
        AnalyticsEvent.AdStart(true, AdvertisingNetwork.AdMob, "RewardedVideo");
    }

    private void HandleRewardBasedVideoOpening(object sender, EventArgs e) {
        string eventName = "AdClick";

        Dictionary<string, object> adTypeDictionary = new Dictionary<string, object>();
        adTypeDictionary.Add(AdvertisingNetwork.AdMob.ToString(), "RewardedVideo");

        AnalyticsEvent.Custom(eventName, adTypeDictionary);
    }

    private void OnAdRewarded() {
        if (adRewarded != null) {
            adRewarded();
        }
    }
}
