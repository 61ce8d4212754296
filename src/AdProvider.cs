/// <summary>
/// Two ad network choices, Unity Ads or AdMob.
/// </summary>
public enum AdProvider
{
    UnityAds,
    AdMob
}
