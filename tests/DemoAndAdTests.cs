using System.Linq;
using GoogleMobileAds.Android.Mediation.UnityAds;
using GoogleMobileAds.Mediation;
using SWS;
using UnityEngine;
using Xunit;
using static Game;

public class DemoAndAdTests
{
    [Fact]
    public void CameraWaitsForUpThenMovesAndShowsItsInfoWhenStill()
    {
        Start(2);
        var move = Get<splineMove>("Main Camera");
        Assert.False(move.tween.IsPlaying());
        Assert.Contains(Engine.Gui, s => s.StartsWith("Label") && s.EndsWith("Welcome to this customized input example"));
        Do("Main Camera ShowInformation Halfway there");
        Assert.Contains(Engine.Gui, s => s.EndsWith("Halfway there"));
        Do("key up");
        Assert.True(move.tween.IsPlaying());
        Assert.Empty(Engine.Gui);
        Do("wait 1");
        Assert.Equal(-10f + 5f * 1.02f, Obj("Main Camera").transform.position.z, 2);
        Do("wait 6");
        Assert.False(move.tween.IsPlaying());
        Assert.Equal(20f, Obj("Main Camera").transform.position.z, 3);
        Assert.Equal(2, Engine.Gui.Count);
    }

    [Fact]
    public void WalkerGoesBothWaysWithinItsPath()
    {
        Start(2);
        var demo = Get<PathInputDemo>("Walker");
        var animator = Get<Animator>("Walker");
        Transform walker = Obj("Walker").transform;
        Do("key right 1");
        Assert.Equal(1f, demo.progress, 3);
        Assert.Equal(4f, walker.position.z, 2);
        Assert.Equal(4f, animator.GetFloat("Speed"));
        Assert.Equal(0f, walker.eulerAngles.y, 1);
        Do("wait 0.02");
        Assert.Equal(0f, animator.GetFloat("Speed"));
        Do("key left 0.5");
        Assert.Equal(0.5f, demo.progress, 3);
        Assert.Equal(2f, walker.position.z, 2);
        Assert.Equal(180f, walker.eulerAngles.y, 1);
        Do("key left 1");
        Assert.Equal(0f, demo.progress);
        Assert.Equal(0f, animator.GetFloat("Speed"));
        Do("key right 6");
        Assert.Equal(Get<splineMove>("Walker").tween.Duration(), demo.progress);
        Assert.Equal(10f, walker.position.x, 2);
        Assert.Equal(0f, animator.GetFloat("Speed"));
    }

    [Fact]
    public void WindmillTurnsSteadilyForEver()
    {
        Start(2);
        Transform windmill = Obj("Windmill").transform;
        // Turning about local X by a tips the forward axis to (0, -sin a, cos a).
        float Angle() => (float)System.Math.Atan2(-(windmill.rotation * Vector3.forward).y, (windmill.rotation * Vector3.forward).z) / Mathf.Deg2Rad;
        float start = Angle();
        Do("wait 1");
        Assert.Equal(45f, Angle() - start, 1);
        Do("wait 3");
        Assert.Equal(180f, (Angle() - start + 360f) % 360f, 1);
    }

    [Fact]
    public void OneAdScriptShowsAdsAcrossScenes()
    {
        Start(0);
        AdScript ads = AdScript.Instance;
        Do("load 1");
        Assert.Same(ads, AdScript.Instance);
        Assert.Single(Engine.Objects, g => g.name == "Ads");
        Assert.Equal(1, Count("Banner shown"));
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        Assert.Equal(2, Count("Interstitial shown"));
        ads.ShowRewardBasedVideo();
        ads.ShowRewardBasedVideo();
        Assert.Equal(1, Count("Rewarded video shown"));
        Do("Launcher homeBtnClick");
        Assert.Equal(0, Engine.SceneIndex);
        Assert.Equal(1, Count("Banner hidden"));
        Assert.Same(ads, Engine.Objects.Single(g => g.name == "Ads").GetComponent<AdScript>());
    }

    [Fact]
    public void FactoryReturnsTheOneSharedUnityAdsClient()
    {
        Assert.Same(UnityAdsClient.Instance, UnityAdsClientFactory.UnityAdsInstance());
    }
}
