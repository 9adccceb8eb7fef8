// Stand-ins for the ad network and the app store's billing service, which are not rebuilt. An ad
// is only printed; the store answers unpaid, and only a test's own call can make it answer paid.
using UnityEngine;

namespace Ads
{
    public static class Interstitial
    {
        public static void Show()
        {
            Debug.Log("Ad shown");
        }
    }
}

namespace Billing
{
    public static class Store
    {
        internal static bool paid;

        /// <summary>Asks the store for the product and answers whether it was paid.</summary>
        public static bool Buy(string productId)
        {
            Debug.Log("Purchase " + productId + (paid ? ": paid" : ": not paid"));
            return paid;
        }
    }
}
