/*
 * Button that sells ad removal and records ownership in PlayerPrefs. Every ad component checks the
 * static NoAds flag before it requests or shows an ad. A successful purchase also grants 1000
 * coins and logs the acquisition.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class RemoveAds : MonoBehaviour {
    [SerializeField]
    private ButtonToggle buttonToggle;
    [SerializeField]
    private MoreCoinsPanel moreCoinsPanel;
    [SerializeField]
    private CoinController coinsController;
    [SerializeField]
    private PriceSetter priceSetter;

    private const string noAdsKey = "noAds";
    private const int earnedCoins = 1000;

    private IAPController _IAPController;

    public static bool NoAds
    {
        get
        {
            // A missing key reads as 0, so the flag stays false until a purchase sets it.
            return (PlayerPrefs.GetInt(noAdsKey) == 1) ? true : false;
        }
        set
        {
            int intValue = value ? 1 : 0;
            PlayerPrefs.SetInt(noAdsKey, intValue);
        }
    }

    private void Start()
    {
        _IAPController = IAPController.Instance;
        if (priceSetter)
        {
            priceSetter.SetPrice(IAPController.NoAdsId);
        }
        if (NoAds)
        {
            buttonToggle.Disable();
        }
        else
        {
            // The purchase result arrives through RemoveAdsAndSave. When ads are already removed,
            // the button gets no listener at all.
            GetComponent<Button>().onClick.AddListener(() =>
            {
                _IAPController.BuyProductID(IAPController.NoAdsId, RemoveAdsAndSave);
            });
        }
    }

    private void RemoveAdsAndSave(bool success)
    {
        if (!success)
            return;

        buttonToggle.Disable();

        NoAds = true;

        // Coins go through the first route that exists: the panel, then the controller with a coin
        // sound, else the static count directly.
        if (moreCoinsPanel) {
            moreCoinsPanel.AddCoinsWithoutDelay(earnedCoins);
        } else if (coinsController)
        {
            AudioController.Instance.PlaySound("Coins");
            coinsController.AddCoins(earnedCoins);
        } else
        {
            CoinController.CoinCount += earnedCoins;
        }

        AnalyticsEvent.ItemAcquired(AcquisitionType.Premium, "store", 
            0.99f, noAdsKey);
    }
}
