/*
 * Shows a rewarded ad only when the placement is ready, keeping the caller's callback until the ad
 * result arrives.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class UnityAdsRewardedVideo
{
    private const string placementId = "rewardedVideo";

    private Action adFinished;

    public bool IsLoaded
    {
        get { return Advertisement.IsReady(placementId); }
    }

    public void ShowAd(Action action)
    {
        if (!IsLoaded)
            return;

        adFinished = action;
        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(placementId, options);
    }

    /// <summary>
    /// Called by the ads SDK after showing; a finished view runs the callback and logs completion,
    /// while a skip or failure plays the Wrong sound, and a skip is also logged.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            OnAdFinished();
            AnalyticsEvent.AdComplete(true, AdvertisingNetwork.UnityAds, "RewardedVideo");
        }
        else
        {
            if (result == ShowResult.Skipped)
                AnalyticsEvent.AdSkip(true, AdvertisingNetwork.UnityAds, "RewardedVideo");

            AudioController.Instance.PlaySound("Wrong");
        }
    }

    private void OnAdFinished()
    {
        if (adFinished != null)
            adFinished();
    }
}
