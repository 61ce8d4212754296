/*
 * Decides when an interstitial may appear and which network serves it, alternating between Unity
 * Ads and AdMob when both are ready. Timer, count and last provider are static, so pacing carries
 * across controller instances while Update advances the shared timer each frame. ShowAd enforces
 * the interval, and ShowAdImmediately skips it. Every sixth attempt opens a popup panel instead of
 * an ad.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class InterstitialAdController : MonoBehaviour {
    [SerializeField]
    private GameObject loadingScreen;
    [SerializeField]
    private PanelToggler popupPanel;

    private UnityAdsInterstitial unityInterstitial;
    private AdMobInterstitial admobInterstitial;

    private static AdProvider previousAdProvider = AdProvider.UnityAds;
    private static float timer = 0f;
    private static int adCount = 0;
    private const float adInterval = 85f;
    private const float adWait = 5f;
    private const int maxAdCount = 4;

    private void Start() {
        if (RemoveAds.NoAds) {
            return;
        }
        unityInterstitial = new UnityAdsInterstitial();
        admobInterstitial = new AdMobInterstitial();
    }

    private void Update() {
        timer += Time.deltaTime;
    }

    void OnDestroy() {
        if (admobInterstitial != null) {
            admobInterstitial.Destroy();
        }
    }

    private void OnApplicationFocus(bool focus) {
        if (focus) {
            loadingScreen.SetActive(false);
        }
    }

    public bool ShowAd() {
        bool adReady = false;
        // Example: at a timer of 90 the 85-second interval has passed, so an ad is attempted and
        // true is returned even if no network turns out to be ready.
        if (timer > adInterval) {
            adReady = true;
            ShowAdImmediately();
        }
        return adReady;
    }

    public void ShowAdImmediately() {
        if (RemoveAds.NoAds) {
            return;
        }
        // Example: adCount reaches 5 after five ad attempts. On the sixth call 5 > 4, so both
        // counters reset and the popup shows instead.
        if (adCount > maxAdCount) {
            adCount = 0;
            timer = 0f;
            StartCoroutine(ShowPopupPanel());
        } else {
            StartCoroutine(PickAdProvider());
        }
    }

    private System.Collections.IEnumerator ShowPopupPanel() {
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(1f);
        loadingScreen.SetActive(false);
        popupPanel.OpenPanel();
    }

    private System.Collections.IEnumerator PickAdProvider() {
        // Resetting here starts the interval from each attempt, whether or not an ad was
        // available.
        timer = 0f;
        loadingScreen.SetActive(true);

        adCount++;

        if (unityInterstitial.IsLoaded && admobInterstitial.IsLoaded) {
            if (previousAdProvider == AdProvider.AdMob) {
                ShowUnityAds();
            } else {
                ShowAdMob();
            }
        } else if (unityInterstitial.IsLoaded) {
            ShowUnityAds();
        } else if (admobInterstitial.IsLoaded) {
            ShowAdMob();
        } else {
            loadingScreen.SetActive(false);
        }
        yield return new WaitForSeconds(adWait);
        loadingScreen.SetActive(false);
    }

    private void ShowAdMob() {
        admobInterstitial.ShowAd();
        previousAdProvider = AdProvider.AdMob;
        AnalyticsEvent.AdOffer(false, AdvertisingNetwork.AdMob, "Interstitial");
    }

    private void ShowUnityAds() {
        unityInterstitial.ShowAd();
        previousAdProvider = AdProvider.UnityAds;
        AnalyticsEvent.AdOffer(false, AdvertisingNetwork.UnityAds, "Interstitial");
    }
}
