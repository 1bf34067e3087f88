// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), which is not rebuilt here: no ad service is
// reached. A load gets an ad at once unless Ad.NoFill is set, and Show writes a line to the console
// in place of the screen. In a Unity project the real SDK replaces this file.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Why a load failed.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    /// <summary>
    /// What a rewarded video gives.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// Where a banner stands on the screen.
    /// </summary>
    public enum AdPosition
    {
        Bottom,
    }

    /// <summary>
    /// The size of a banner.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    /// <summary>
    /// A request for an ad.
    /// </summary>
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>
    /// Google Mobile Ads.
    /// </summary>
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    /// <summary>
    /// What the banner, the interstitial and the rewarded video share.
    /// </summary>
    public abstract class Ad
    {
        /// <summary>
        /// Set only by tests: loads get no ad and stay unanswered.
        /// </summary>
        public static bool NoFill = false;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        private readonly string mKind;
        private bool mLoaded = false;

        protected string mAdUnitId;

        protected Ad(string kind, string adUnitId)
        {
            mKind = kind;
            mAdUnitId = adUnitId;
        }

        /// <summary>
        /// Whether an ad is loaded and not yet shown.
        /// </summary>
        public bool IsLoaded()
        {
            return mLoaded;
        }

        public void Destroy()
        {
            mLoaded = false;
        }

        /// <summary>
        /// Replaces the ad with a new one, unless NoFill.
        /// </summary>
        protected void Load()
        {
            mLoaded = !NoFill;
            if (mLoaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the loaded ad to the console and uses it up; false when none is loaded.
        /// </summary>
        protected bool Present()
        {
            if (!mLoaded)
            {
                return false;
            }
            mLoaded = false;
            Console.WriteLine("Google " + mKind + " shown: " + mAdUnitId);
            return true;
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Present();
        }
    }

    public class InterstitialAd : Ad
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        /// <summary>
        /// A viewing ends with the ad closed.
        /// </summary>
        public void Show()
        {
            if (Present())
            {
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The one rewarded video of the app.
    /// </summary>
    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd() : base("rewarded video", null)
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            mAdUnitId = adUnitId;
            Load();
        }

        /// <summary>
        /// A viewing rewards the player, then closes the ad.
        /// </summary>
        public void Show()
        {
            if (Present())
            {
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
