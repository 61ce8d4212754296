/*
 * Shows a rewarded video for coins. It waits briefly for either network to load and alternates
 * between Unity Ads and AdMob when both are ready. Unity Ads pays out through its completion
 * callback. AdMob only marks the ad as finished, and the reward is paid when the app regains
 * focus, which also requests the next AdMob video.
 */
using UnityEngine;

public class RewardedVideoController : MonoBehaviour {
    [SerializeField]
    private GameObject loadingScreen;
    [SerializeField]
    private MoreCoinsPanel moreCoins;
    [SerializeField]
    private WatchButtonController watchButton;

    private const int maxWaitTime = 14;
    private const int rewardedCoins = 50;
    private static AdProvider previousAdProvider = AdProvider.UnityAds;

    private UnityAdsRewardedVideo unityVideoAd;
    /// <summary>
    /// Static and created only once, because its constructor subscribes handlers to AdMob's shared
    /// rewarded singleton and a second instance would add them again.
    /// </summary>
    private static AdMobRewardedVideo adMobVideoAd;

    bool isAdFinished;

    private void Start() {
        unityVideoAd = new UnityAdsRewardedVideo();
        if (adMobVideoAd == null) {
            adMobVideoAd = new AdMobRewardedVideo();
        }
    }

    private void OnApplicationFocus(bool focus) {
        if (focus && isAdFinished) {
            isAdFinished = false;
            adMobVideoAd.RequestRewardedVideo();
            RewardPlayer();
        }
    }

    public void Watch() {
        loadingScreen.SetActive(true);
        StartCoroutine(ShowAd());
    }

    private System.Collections.IEnumerator ShowAd() {
        float t = 0;
        // Polls every frame for up to 14 seconds of accumulated frame time and stops as soon as
        // either network is ready.
        while (t <= maxWaitTime && !unityVideoAd.IsLoaded && !adMobVideoAd.IsLoaded) {
            t += Time.deltaTime;
            yield return null;
        }

        if (unityVideoAd.IsLoaded && adMobVideoAd.IsLoaded) {
            if (previousAdProvider == AdProvider.AdMob) {
                ShowUnityAds();
            } else {
                ShowAdmob();
            }
        } else if (unityVideoAd.IsLoaded) {
            ShowUnityAds();
        } else if (adMobVideoAd.IsLoaded) {
            ShowAdmob();
        } else {
            loadingScreen.SetActive(false);
            // Neither network loaded in time, so the loading screen is hidden and an error sound
            // plays, with no reward.
            AudioController.Instance.PlaySound("Wrong");
        }
        yield return new WaitForSeconds(2f);
        loadingScreen.SetActive(false);
    }

    private void RewardPlayer() {
        loadingScreen.SetActive(false);
        moreCoins.AddCoinsWithoutDelay(rewardedCoins);
        watchButton.IncrementWatchCount();
    }

    private void ShowAdmob() {
        adMobVideoAd.ShowAd(() => {
            isAdFinished = true;
        });
        previousAdProvider = AdProvider.AdMob;
        UnityEngine.Analytics.AnalyticsEvent.AdOffer(true, UnityEngine.Analytics.AdvertisingNetwork.AdMob, "RewardedVideo");
    }

    private void ShowUnityAds() {
        unityVideoAd.ShowAd(RewardPlayer);
        previousAdProvider = AdProvider.UnityAds;
        UnityEngine.Analytics.AnalyticsEvent.AdOffer(true, UnityEngine.Analytics.AdvertisingNetwork.UnityAds, "RewardedVideo");
    }
}
