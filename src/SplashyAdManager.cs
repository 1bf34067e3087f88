/*
 * Puts three ad networks (Google Mobile Ads, Facebook Audience Network and Unity Ads) behind one
 * scene object that other code reaches through the static current field. Awake starts the Google
 * SDK. Start wires the Google rewarded-video handlers, then requests a Google banner, rewarded
 * video and interstitial, a Facebook interstitial and rewarded video, and initializes Unity Ads
 * where supported. Callers ask IsReadyVedioAd or IsReadyFullScreenAd, which also re-request from
 * networks that have nothing loaded, then call the matching Show method, which plays the first
 * loaded network. Ad outcomes reach the game as an EventEnum.Revive event carrying one AdResult.
 */
using UnityEngine.Advertisements;

using System;

using EasyUnityLib.Runtime;

using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

/// <summary>
/// 广告管理
/// 谷歌&amp;Unity&amp;Facebook
/// </summary>
public class SplashyAdManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the instance that woke last, so it stays null until some Awake has run.
    /// </summary>
    [HideInInspector]
    public static SplashyAdManager current    ;

    // *********************          Unity ADS          *********************
    private string                  mUnityAds_GameID                    =   "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// The same placement is used for both the readiness check and the show call, so changing it
    /// here changes both.
    /// </summary>
    private string                  mUnityAds_PlacementId               =   "rewardedVideo";
    private int                     mUnityAdCount                       =   0;

    // *********************          Google ADS          *********************
    private string                  mGoogleAds_GameID                   =   "YOUR_ADMOB_APP_ID";
    
    // Google Banner ID
    private string                  mGoogleAds_BannerID_1               =   "YOUR_ADMOB_BANNER_ID";
    private string                  mGoogleAds_BannerID_2               =   "YOUR_ADMOB_BANNER_ID";

    // Google Vedio ID
    private string                  mGoogleAds_RewardID_1               =   "YOUR_ADMOB_REWARD_ID";
    private string                  mGoogleAds_RewardID_2               =   "YOUR_ADMOB_REWARD_ID";

    // Google Full Screen ID
    private string                  mGoogleAds_FullScreenAdID_1         =   "YOUR_ADMOB_INTERSTITIAL_ID";
    private string                  mGoogleAds_FullScreenAdID_2         =   "YOUR_ADMOB_INTERSTITIAL_ID";

    // Google Vedio
    private GoogleMobileAds.Api.RewardBasedVideoAd mGoogleVideoAd       =   null;
    /// <summary>
    /// Set by OnGoogleVedioAdRewarded and cleared by OnGoogleVedioAdClosed, so a close that follows
    /// a reward sends no second Revive.
    /// </summary>
    private bool mGoogleVideoAdRewarded                                 =   false;

    // Google Banner
    private GoogleMobileAds.Api.BannerView mGoogleBannerView            =   null;

    // Google Interaction
    private GoogleMobileAds.Api.InterstitialAd mGoogleInterstitial      =   null;

    private int mGoogleFullScreenAdCount                                =   0;
    private int mGoogleRewardAdCount                                    =   0;
    private int mGoogleBannerAdCount                                    =   0;

    // *********************          FaceBook ADS          *********************
    //FaceBook FullScreen ID
    private string                  mFanAds_FullScreenID_1               =  "YOUR_FAN_INTERSTITIAL_ID_1";
    private string                  mFanAds_FullScreenID_2               =  "YOUR_FAN_INTERSTITIAL_ID_2";
    
    // Facebook Vedio ID
    private string                  mFanAds_RewardID_1                   =  "YOUR_FAN_REWARD_ID_1";
    private string                  mFanAds_RewardID_2                   =  "YOUR_FAN_REWARD_ID_2";

    // FaceBook FullScreen
    private AudienceNetwork.InterstitialAd mFacebookInterstitialAd      =   null;

    // Facebook Vedio
    private AudienceNetwork.RewardedVideoAd mFacebookRewardedVideoAd    =   null;

    // FaceBook FullScreen & Vedio AdLoad
    private bool isFanFullScreenAdLoaded                                =   false;
    /// <summary>
    /// Set only by the Facebook load callback and cleared on failure, on show and on re-request, so
    /// it reflects the Facebook object currently held.
    /// </summary>
    private bool isFanRewardAdLoaded                                    =   false;

    private int mFacebookFullScreenAdCount                              =   0;
    private int mFacebookRewardAdCount                                  =   0;

    private void Awake()
    {
        // Setting current here, before any Start runs, lets other objects' Start methods use the
        // manager; the Google SDK is started before the requests that Start makes.
        current = this;
        // 初始化谷歌服务
        MobileAds.Initialize(mGoogleAds_GameID);
    }

    private void Start()
    {
        //——————Google————————————————————————————
        InitGoogleVedioAd();
        // InitGoogleVedioAd has to come first: RequestGoogleVedioAd calls LoadAd on
        // mGoogleVideoAd, which is null until InitGoogleVedioAd assigns it.
        RequestGoogleBanner();
        RequestGoogleVedioAd();
        RequestGoogleFullSreenAd();
        //——————Facebook—————————————————————————
        RequestFacebookFullSreenAd();
        RequestFacebookVedioAd();
        //——————Unity————————————————————————
        if (Advertisement.isSupported)
        {
            // Unity Ads needs no load request here; its readiness is polled per placement through
            // Advertisement.IsReady.
            Advertisement.Initialize(mUnityAds_GameID);
        }
    }

    /// <summary>
    /// 判断是否有视频广告加载完成
    /// </summary>
    /// <returns></returns>
    public bool IsReadyVedioAd()
    {
        // Checks Facebook, then Google, then Unity, which is not the order ShowVedioAd plays them
        // in. Example: with nothing loaded on Facebook or Google, both are re-requested and the
        // answer is Unity's IsReady.
        if (isFanRewardAdLoaded == true)
        {
            return true;
        }

        // Reaching this line means Facebook has no loaded video, so a new Facebook ad is
        // requested; this disposes the object currently held, even one still loading.
        RequestFacebookVedioAd();
        //当谷歌视频加载完成
        if (mGoogleVideoAd.IsLoaded())
        {
            return true;
        }

        // The load started here finishes later, so this call's answer depends only on the states
        // already checked and on Unity.
        RequestGoogleVedioAd();

        return Advertisement.IsReady(mUnityAds_PlacementId);
    }


    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowVedioAd()
    {
        // Plays Google first, then Facebook, then Unity. If none is ready, nothing is shown and no
        // Revive is sent, so callers check IsReadyVedioAd first.
        if (mGoogleVideoAd.IsLoaded())
        {
            mGoogleVideoAd.Show();
        }
        else if (isFanRewardAdLoaded == true)
        {
            mFacebookRewardedVideoAd.Show();
            // The Facebook video is not reloaded after showing, so the Facebook branch stays
            // closed until RequestFacebookVedioAd runs again, for example from IsReadyVedioAd.
            isFanRewardAdLoaded = false;
        }
        else if (Advertisement.IsReady(mUnityAds_PlacementId))
        {
            ShowOptions options = new ShowOptions();
            // Unity reports the outcome only through this callback, which OnUnityVedioAdResult
            // turns into a Revive event.
            options.resultCallback = OnUnityVedioAdResult;
            Advertisement.Show(mUnityAds_PlacementId, options);
        }
    }

    /// <summary>
    /// Unity Ads video result: sends Revive with the matching AdResult.
    /// </summary>
    private void OnUnityVedioAdResult(ShowResult result)
    {
        EventParams p = new EventParams();
        // ShowResult.Finished maps to Finished and Skipped maps to SkiPed; any other result, such
        // as Failed, maps to Failed.
        p.Add(result == ShowResult.Finished ? AdResult.Finished : result == ShowResult.Skipped ? AdResult.SkiPed : AdResult.Failed);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);
    }

    /// <summary>
    /// 是否有可用插屏广告 
    /// </summary>
    /// <returns></returns>
    public bool IsReadyFullScreenAd()
    {
        // Only Google and Facebook are checked here; Unity is not. Example: Google not loaded and
        // Facebook loaded means Google is re-requested and true is returned.
        if (mGoogleInterstitial.IsLoaded())
        {
            return true;
        }

        RequestGoogleFullSreenAd();
        if (isFanFullScreenAdLoaded == true)
        {
            return true;
        }

        RequestFacebookFullSreenAd();
        // Neither network is loaded, so both have been re-requested; a later call can see the new
        // loads.
        return false;
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowFullScreenAd()
    {
        // Google first, then Facebook; after a Google interstitial the banner is destroyed and rebuilt.
        if (mGoogleInterstitial.IsLoaded())
        {
            mGoogleInterstitial.Show();
            RequestGoogleBanner();
        }
        else if (isFanFullScreenAdLoaded == true)
        {
            mFacebookInterstitialAd.Show();
            // Cleared here because the Facebook interstitial is not reloaded after showing;
            // IsReadyFullScreenAd requests a new one.
            isFanFullScreenAdLoaded = false;
        }
    }

    /// <summary>
    /// 请求谷歌横幅
    /// </summary>
    private void RequestGoogleBanner()
    {
        // Handlers are detached before Destroy so the old view's callbacks stop reaching this
        // manager; at most one banner view is held at a time.
        if (mGoogleBannerView != null)
        {
            mGoogleBannerView.OnAdLoaded -= OnGoogleBannerLoaded;
            mGoogleBannerView.OnAdFailedToLoad -= OnGoogleBannerLoadFailed;
            mGoogleBannerView.Destroy();
            mGoogleBannerView = null;
        }
        // The banner is standard size and docked at the bottom, and GoogleAds_BannerAdID supplies
        // its ID.
        mGoogleBannerView = new BannerView(
            GoogleAds_BannerAdID,
            AdSize.Banner,
            AdPosition.Bottom);

        mGoogleBannerView.OnAdLoaded += OnGoogleBannerLoaded;
        mGoogleBannerView.OnAdFailedToLoad += OnGoogleBannerLoadFailed;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        mGoogleBannerView.LoadAd(request);
    }

    void OnGoogleBannerLoaded(object sender, System.EventArgs args)
    {
        if (mGoogleBannerView != null)
        {
            // The banner is shown as soon as it loads, so every rebuild, including the one after
            // an interstitial, makes it visible again.
            mGoogleBannerView.Show();
        }
        else
        {
            RequestGoogleBanner();
        }
    }

    void OnGoogleBannerLoadFailed(object sender, AdFailedToLoadEventArgs args)
    {
        // A failed load is retried at once with no delay or limit, so repeated failures keep
        // issuing new banner requests.
        RequestGoogleBanner();
    }

    // **************************************************** Google横幅 ****************************************************
    private string GoogleAds_BannerAdID
    {
        // Returns the first banner ID in every case.
        get { return mGoogleAds_BannerID_1; }
    }

    // 请求谷歌全屏广告
    private void RequestGoogleFullSreenAd()
    {
        // Works like RequestGoogleBanner: handlers are removed before Destroy, so one interstitial
        // is held and each request starts a fresh object.
        if (mGoogleInterstitial != null)
        {
            mGoogleInterstitial.OnAdLoaded -= OnGoogleFullScreenAdLoaded;
            mGoogleInterstitial.OnAdFailedToLoad -= OnGoogleFullScreenAdLoadFailed;
            mGoogleInterstitial.OnAdClosed -= OnGoogleFullScreenAdClosed;
            mGoogleInterstitial.Destroy();
            mGoogleInterstitial = null;
        }
        mGoogleInterstitial = new GoogleMobileAds.Api.InterstitialAd(GoogleAds_FullScreenAdID);
        mGoogleInterstitial.OnAdLoaded += OnGoogleFullScreenAdLoaded;
        mGoogleInterstitial.OnAdFailedToLoad += OnGoogleFullScreenAdLoadFailed;
        mGoogleInterstitial.OnAdClosed += OnGoogleFullScreenAdClosed;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        mGoogleInterstitial.LoadAd(request);
    }

    /// <summary>
    /// 谷歌插屏广告加载完成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnGoogleFullScreenAdLoaded(object sender, System.EventArgs args)
    {

    }

    /// <summary>
    ///  谷歌插屏广告加载失败
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnGoogleFullScreenAdLoadFailed(object sender, AdFailedToLoadEventArgs args)
    {

    }

    /// <summary>
    /// 谷歌插屏广告关闭回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnGoogleFullScreenAdClosed(object sender, System.EventArgs args)
    {
        // Closing an interstitial reports Finished, the same result a completed rewarded video
        // sends.
        EventParams p = new EventParams();
        p.Add(AdResult.Finished);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);

    }

    // **************************************************** Google插屏 ****************************************************
    private string GoogleAds_FullScreenAdID
    {
        // Returns the first interstitial ID in every case.
        get { return mGoogleAds_FullScreenAdID_1; }
    }

    // 初始化谷歌视频广告
    private void InitGoogleVedioAd()
    {
        // Instance is a shared object, and += adds a handler on each call, so running this method
        // twice would make each handler fire twice per event.
        mGoogleVideoAd = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
        mGoogleVideoAd.OnAdClosed += OnGoogleVedioAdClosed;
        mGoogleVideoAd.OnAdFailedToLoad += OnGoogleVedioAdLoadFailed;
        mGoogleVideoAd.OnAdLoaded += OnGoogleVedioAdLoaded;
        mGoogleVideoAd.OnAdRewarded += OnGoogleVedioAdRewarded;
    }

    // 请求谷歌视频广告
    private void RequestGoogleVedioAd()
    {
        AdRequest request = new AdRequest.Builder().Build();
        // Loads into the same shared object, so unlike the banner and interstitial nothing is
        // destroyed first.
        mGoogleVideoAd.LoadAd(request, GoogleAds_RewardAdID);
    }

    /// <summary>
    /// 谷歌视频广告加载完成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnGoogleVedioAdLoaded(object sender, System.EventArgs args)
    {

    }

    /// <summary>
    ///  谷歌视频广告加载失败
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnGoogleVedioAdLoadFailed(object sender, AdFailedToLoadEventArgs args)
    {

    }

    /// <summary>
    /// 谷歌视频广告关闭回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnGoogleVedioAdClosed(object sender, System.EventArgs args)
    {
        // A rewarded viewing already sent Revive from OnAdRewarded; a close before the reward is a
        // skip.
        if (mGoogleVideoAdRewarded)
        {
            // Reset so the next video starts unrewarded.
            mGoogleVideoAdRewarded = false;
            return;
        }
        EventParams p = new EventParams();
        p.Add(AdResult.SkiPed);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);
    }

    /// <summary>
    /// 谷歌视频广告播放完成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnGoogleVedioAdRewarded(object sender, GoogleMobileAds.Api.Reward args)
    {
        // The flag is set before the event is sent, so the close that follows sees it and skips
        // its SkiPed event.
        mGoogleVideoAdRewarded = true;
        EventParams p = new EventParams();
        p.Add(AdResult.Finished);
        XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);

    }

    // **************************************************** Google视频 ****************************************************
    private string GoogleAds_RewardAdID
    {
        // Returns the first rewarded-video ID in every case.
        get { return mGoogleAds_RewardID_1; }
    }


    private void RequestFacebookFullSreenAd()
    {
        if (mFacebookInterstitialAd != null)
        {
            // The old ad is disposed and the flag reset so a stale load state never points at a
            // disposed object.
            mFacebookInterstitialAd.Dispose();
            mFacebookInterstitialAd = null;
            isFanFullScreenAdLoaded = false;
        }

        // FacebookAds_FullScreenAdID returns the first interstitial ID, so every request uses it.
        mFacebookInterstitialAd = new AudienceNetwork.InterstitialAd(FacebookAds_FullScreenAdID);

        // Register the ad with the game object
        mFacebookInterstitialAd.Register(gameObject);

        // Set delegates for get notified on changes or when the user interacts with the ad.
        mFacebookInterstitialAd.InterstitialAdDidLoad = delegate ()
        {
            // Set loadAd is true
            isFanFullScreenAdLoaded = true;
        };

        mFacebookInterstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            // A failed load leaves the flag false, so IsReadyFullScreenAd keeps returning false
            // for Facebook until a later request loads.
            isFanFullScreenAdLoaded = false;
        };



        // Closing a Facebook interstitial reports Finished, the same as the Google interstitial
        // close.
        mFacebookInterstitialAd.InterstitialAdDidClose = delegate ()
        {

            EventParams p = new EventParams();
            p.Add(AdResult.Finished);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);
        };


        // Initiate a request to load an ad.
        mFacebookInterstitialAd.LoadAd();
    }

    // **************************************************** Facebook插屏 ****************************************************
    private string FacebookAds_FullScreenAdID
    {
        get { return mFanAds_FullScreenID_1; }
    }

    // 视频广告加载
    private void RequestFacebookVedioAd()
    {
        if (mFacebookRewardedVideoAd != null)
        {
            mFacebookRewardedVideoAd.Dispose();
            mFacebookRewardedVideoAd = null;
            // The flag is cleared along with the dispose, so IsReadyVedioAd and ShowVedioAd never
            // see a loaded state for an ad that no longer exists.
            isFanRewardAdLoaded = false;
        }


        // FacebookAds_RewardAdID returns the first rewarded-video ID, so every request uses it.
        mFacebookRewardedVideoAd = new AudienceNetwork.RewardedVideoAd(FacebookAds_RewardAdID);
        // Register the ad with the game object
        mFacebookRewardedVideoAd.Register(gameObject);

        // Set delegates for get notified on changes or when the user interacts with the ad.
        mFacebookRewardedVideoAd.RewardedVideoAdDidLoad = delegate ()
        {
            // Set loadAd is true
            isFanRewardAdLoaded = true;
        };

        mFacebookRewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error)
        {
            isFanRewardAdLoaded = false;
        };





        // Complete or succeed, whichever comes first, sends Revive with Finished once for this ad;
        // a close before either is a skip.
        bool rewarded = false;
        // rewarded is a local caught by these delegates, so each new Facebook ad gets a fresh one.
        // Example: Complete, then Succeed, then Close sends a single Finished and no SkiPed.
        mFacebookRewardedVideoAd.RewardedVideoAdDidClose = delegate ()
        {
            if (!rewarded)
            {
                EventParams p = new EventParams();
                p.Add(AdResult.SkiPed);
                XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);
            }
        };



        // Set delegates for get notified on changes or when the user interacts with the ad.
        mFacebookRewardedVideoAd.RewardedVideoAdComplete = delegate ()
        {
            // If DidSucceed ran first, this returns without sending a second Finished.
            if (rewarded)
            {
                return;
            }
            rewarded = true;
            EventParams p = new EventParams();
            p.Add(AdResult.Finished);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);
        };


        mFacebookRewardedVideoAd.RewardedVideoAdDidSucceed = delegate ()
        {
            // If Complete ran first, this returns without sending a second Finished.
            if (rewarded)
            {
                return;
            }
            rewarded = true;
            EventParams p = new EventParams();
            p.Add(AdResult.Finished);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);
        };


        // Reports Finished without setting rewarded, so a close that follows also sends SkiPed.
        mFacebookRewardedVideoAd.RewardedVideoAdDidFail = delegate ()
        {
            EventParams p = new EventParams();
            p.Add(AdResult.Finished);
            XSingleton<EventManager>.Instance.SendListening(EventEnum.Revive, p);
        };


        // Initiate a request to load an ad.
        mFacebookRewardedVideoAd.LoadAd();
    }

    // **************************************************** Facebook视频 ****************************************************
    private string FacebookAds_RewardAdID
    {
        // Returns the first Facebook rewarded-video ID in every case.
        get { return mFanAds_RewardID_1; }
    }

}



/// <summary>
/// Sent with Revive; a video closed before its reward ends SkiPed, and only Unity Ads ends Failed.
/// </summary>
public enum AdResult
{
    SkiPed,
    Failed,
    Finished,
}
