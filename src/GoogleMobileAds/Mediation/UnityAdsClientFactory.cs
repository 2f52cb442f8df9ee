/*
 * Returns the shared UnityAdsClient.Instance typed as IUnityAdsClient, so callers depend only on
 * the interface.
 */
namespace GoogleMobileAds.Mediation
{
    using GoogleMobileAds.Android.Mediation.UnityAds;
    using GoogleMobileAds.Common.Mediation.UnityAds;

    public class UnityAdsClientFactory
    {
        public static IUnityAdsClient UnityAdsInstance()
        {
            return UnityAdsClient.Instance;
        }
    }
}
