/*
 * Runs once at launch: applies the orientation from AutoRotate, logs the coin count as an
 * analytics event, initializes the mobile ads SDK, and after two seconds opens the main menu.
 */
using UnityEngine;
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;

public class SplashScreenController : MonoBehaviour
{
    [SerializeField]
    private MainNavigator navigator;

    private const string appId = "YOUR_ADMOB_APP_ID";

    private void Start()
    {
        Screen.orientation = AutoRotate.PlayerScreenOrientation;

        string evt = "number_of_coins";
        Dictionary<string, object> param = new Dictionary<string, object>
        {
            { "coinsCount", CoinController.CoinCount },

        };
        
        AnalyticsEvent.Custom(evt, param);
        
        MobileAds.Initialize(appId);

        StartCoroutine(Delay());
    }
    private IEnumerator Delay()
    {
        // WaitForSeconds uses scaled time, so this wait depends on Time.timeScale being nonzero.
        yield return new WaitForSeconds(2);
        navigator.GoToMainMenu();
    }
}
