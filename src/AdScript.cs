using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The game's ads: one instance that outlives scene loads (a copy in a later scene destroys
/// itself). The banner shows in play, an interstitial before the fail dialog and a rewarded video
/// for new tries or on leaving.
/// </summary>
public class AdScript : MonoBehaviour
{
    public static AdScript Instance;
    public string bannerId = "ca-app-pub-3940256099942544/6300978111";
    public string interstitialId = "ca-app-pub-3940256099942544/1033173712";
    public string rewardedVideoId = "ca-app-pub-3940256099942544/5224354917";
    public BannerView bannerView;
    InterstitialAd interstitial;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        RequestRewardBasedVideo();
    }

    public void RequestBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void RequestInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    public void RequestRewardBasedVideo()
    {
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), rewardedVideoId);
    }

    public void ShowRewardBasedVideo()
    {
        if (RewardBasedVideoAd.Instance.IsLoaded())
        {
            RewardBasedVideoAd.Instance.Show();
        }
    }
}
