// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api) and its Unity Ads mediation client:
// no network and no ad service. Loading makes an ad ready; showing prints one line and uses it up; a
// banner can be shown and hidden.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly string adUnitId;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;

        public void Show()
        {
            if (loaded)
                Console.WriteLine("Banner shown: " + adUnitId);
        }

        public void Hide() => Console.WriteLine("Banner hidden: " + adUnitId);

        public void Destroy() => loaded = false;
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
                Console.WriteLine("Interstitial shown: " + adUnitId);
            loaded = false;
        }

        public void Destroy() => loaded = false;
    }

    public class RewardBasedVideoAd
    {
        string adUnitId;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId) => this.adUnitId = adUnitId;

        public bool IsLoaded() => adUnitId != null;

        public void Show()
        {
            if (adUnitId != null)
                Console.WriteLine("Rewarded video shown: " + adUnitId);
            adUnitId = null;
        }
    }
}

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient { }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    using GoogleMobileAds.Common.Mediation.UnityAds;

    /// <summary>The one shared Unity Ads mediation client.</summary>
    public class UnityAdsClient : IUnityAdsClient
    {
        public static UnityAdsClient Instance { get; } = new UnityAdsClient();

        UnityAdsClient() { }
    }
}
