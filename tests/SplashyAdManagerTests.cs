/*
 * Checks SplashyAdManager against the stub networks by reading what they print and what Revive
 * carries. StartManager sets each network's fill switch, sends console output into mScreen, adds a
 * Revive listener, and lets AddComponent run Awake and Start. Each test then calls the ready
 * checks or show methods and inspects mScreen and mRevives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EasyUnityLib.Runtime;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The manager as the engine starts it. The Google video ad, the EventManager and the console are
/// shared by the process, so these tests never run beside another class of the collection.
/// </summary>
[Collection("Process")]
public class SplashyAdManagerTests
{
    private readonly StringWriter mScreen = new StringWriter();
    private readonly List<AdResult> mRevives = new List<AdResult>();

    /// <summary>
    /// Starts a manager with each network filling its loads or not.
    /// </summary>
    private SplashyAdManager StartManager(bool googleFills, bool facebookFills, bool unitySupported)
    {
        // These switches are static and outlive the test, so each start sets all three again
        // rather than relying on defaults.
        GoogleMobileAds.Api.Ad.NoFill = !googleFills;
        AudienceNetwork.Ad.NoFill = !facebookFills;
        Advertisement.isSupported = unitySupported;
        Console.SetOut(mScreen);
        // AddListening only appends, so every start adds one more listener. In a test that starts
        // the manager twice, mRevives gets one entry per Revive sent for each start.
        XSingleton<EventManager>.Instance.AddListening(EventEnum.Revive, p => mRevives.Add((AdResult)p[0]));
        return new GameObject("Ads").AddComponent<SplashyAdManager>();
    }

    [Fact]
    public void StartSetsCurrentAndShowsTheBannerOnceLoaded()
    {
        SplashyAdManager unfilled = StartManager(false, true, true);
        Assert.Same(unfilled, SplashyAdManager.current);
        // With Google not filling, the stub banner never loads, so its Present prints nothing.
        Assert.DoesNotContain("Google banner", mScreen.ToString());

        SplashyAdManager manager = StartManager(true, true, true);
        Assert.Same(manager, SplashyAdManager.current);
        Assert.Contains("Google banner shown", mScreen.ToString());
    }

    [Fact]
    public void IsReadyVedioAdFindsFacebookAndIsFalseWhenNoNetworkHasAVideo()
    {
        Assert.True(StartManager(false, true, false).IsReadyVedioAd());
        // All three networks are empty here: Google and Facebook loads fail and Unity Ads reports
        // unsupported, so no video is ready.
        Assert.False(StartManager(false, false, false).IsReadyVedioAd());
    }

    [Fact]
    public void ShowVedioAdShowsGooglesVideoAndSendsReviveFinished()
    {
        StartManager(true, true, true).ShowVedioAd();
        Assert.Contains("Google rewarded video shown", mScreen.ToString());
        Assert.NotEmpty(mRevives);
        Assert.All(mRevives, r => Assert.Equal(AdResult.Finished, r));
    }

    [Fact]
    public void IsReadyFullScreenAdIsTrueWithAnInterstitialAndFalseWhenNeitherFills()
    {
        Assert.True(StartManager(false, true, true).IsReadyFullScreenAd());
        // Unity Ads is supported here, yet the test expects false, so Unity is not counted for the
        // full-screen check.
        Assert.False(StartManager(false, false, true).IsReadyFullScreenAd());
    }

    [Fact]
    public void ShowFullScreenAdShowsGooglesInterstitialSendsReviveAndRebuildsTheBanner()
    {
        SplashyAdManager manager = StartManager(true, true, true);
        // This clears the banner line printed during Start. Any "Google banner shown" left
        // afterwards must come from ShowFullScreenAd.
        mScreen.GetStringBuilder().Clear();
        manager.ShowFullScreenAd();
        string screen = mScreen.ToString();
        Assert.Contains("Google interstitial shown", screen);
        // If the banner line is missing, IndexOf returns -1 and the comparison fails, so this
        // checks both that the line appears and that it comes after the interstitial.
        Assert.True(screen.IndexOf("Google banner shown") > screen.IndexOf("Google interstitial shown"));
        Assert.Equal(new[] { AdResult.Finished }, mRevives);
    }

    [Fact]
    public void ShowVedioAdPlaysFacebooksVideoOnceGooglesIsUsedUp()
    {
        SplashyAdManager manager = StartManager(true, true, true);
        manager.ShowVedioAd();
        mScreen.GetStringBuilder().Clear();
        mRevives.Clear();
        manager.ShowVedioAd();
        Assert.Contains("Facebook rewarded video shown", mScreen.ToString());
        Assert.DoesNotContain("Google", mScreen.ToString());
        Assert.Contains(AdResult.Finished, mRevives);
    }

    [Fact]
    public void ShowVedioAdPlaysUnitysVideoWhenGoogleAndFacebookDoNotFill()
    {
        StartManager(false, false, true).ShowVedioAd();
        Assert.Contains("Unity Ads video shown", mScreen.ToString());
        Assert.Equal(new[] { AdResult.Finished }, mRevives);
    }

    [Fact]
    public void ShowFullScreenAdPlaysFacebooksInterstitialOnceGooglesIsUsedUp()
    {
        SplashyAdManager manager = StartManager(true, true, true);
        manager.ShowFullScreenAd();
        mScreen.GetStringBuilder().Clear();
        mRevives.Clear();
        manager.ShowFullScreenAd();
        // Trim drops the newline that WriteLine adds, so the output must be exactly this one line.
        Assert.Equal("Facebook interstitial shown: YOUR_FAN_INTERSTITIAL_ID_1", mScreen.ToString().Trim());
        Assert.Equal(new[] { AdResult.Finished }, mRevives);
    }
}
