// Stand-in for Unity Analytics (UnityEngine.Analytics): each event is printed on one line with its values
// (values left out are not printed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AdvertisingNetwork { AdMob, UnityAds }

    public enum AcquisitionType { Soft, Premium }

    public static class AnalyticsEvent
    {
        /// <summary>
        /// Returns nothing and only prints here, while Unity's AnalyticsEvent.Custom returns an
        /// AnalyticsResult and sends the event to the Analytics service.
        /// </summary>
        public static void Custom(string customEventName, IDictionary<string, object> eventData)
        {
            System.Console.WriteLine("Analytics: " + customEventName + " "
                + string.Join(", ", eventData.Where(p => p.Value != null).Select(p => p.Key + "=" + p.Value)));
        }

        public static void AdOffer(bool rewarded, AdvertisingNetwork network, string placementId)
        {
            Ad("ad_offer", rewarded, network, placementId);
        }

        public static void AdStart(bool rewarded, AdvertisingNetwork network, string placementId)
        {
            Ad("ad_start", rewarded, network, placementId);
        }

        public static void AdComplete(bool rewarded, AdvertisingNetwork network, string placementId)
        {
            Ad("ad_complete", rewarded, network, placementId);
        }

        public static void AdSkip(bool rewarded, AdvertisingNetwork network, string placementId)
        {
            Ad("ad_skip", rewarded, network, placementId);
        }

        public static void ItemAcquired(AcquisitionType currencyType, string transactionContext, float amount,
            string itemId, string itemType = null, string level = null)
        {
            Custom("item_acquired", new Dictionary<string, object>
            {
                { "currency_type", currencyType }, { "transaction_context", transactionContext },
                { "amount", amount }, { "item_id", itemId }, { "item_type", itemType }, { "level", level }
            });
        }

        private static void Ad(string name, bool rewarded, AdvertisingNetwork network, string placementId)
        {
            Custom(name, new Dictionary<string, object>
            {
                { "rewarded", rewarded }, { "network", network }, { "placement_id", placementId }
            });
        }
    }
}
