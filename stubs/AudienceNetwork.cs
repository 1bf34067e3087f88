// Stand-in for Facebook Audience Network (AudienceNetwork), which is not rebuilt here: no ad service
// is reached. A load gets an ad at once unless Ad.NoFill is set, and Show writes a line to the console
// in place of the screen. In a Unity project the real SDK replaces this file.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    /// <summary>
    /// What the interstitial and the rewarded video share.
    /// </summary>
    public abstract class Ad
    {
        /// <summary>
        /// Set only by tests: loads get no ad and stay unanswered.
        /// </summary>
        public static bool NoFill = false;

        private readonly string mKind;
        private readonly string mPlacementId;
        private bool mLoaded = false;

        protected Ad(string kind, string placementId)
        {
            mKind = kind;
            mPlacementId = placementId;
        }

        /// <summary>
        /// Ties the ad to the object that shows it.
        /// </summary>
        public void Register(GameObject gameObject)
        {
        }

        public void Dispose()
        {
            mLoaded = false;
        }

        /// <summary>
        /// Replaces the ad with a new one, unless NoFill; true when it is loaded.
        /// </summary>
        protected bool Fill()
        {
            mLoaded = !NoFill;
            return mLoaded;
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
            Console.WriteLine("Facebook " + mKind + " shown: " + mPlacementId);
            return true;
        }
    }

    public class InterstitialAd : Ad
    {
        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdDidClose;

        public InterstitialAd(string placementId) : base("interstitial", placementId)
        {
        }

        public void LoadAd()
        {
            if (Fill())
            {
                InterstitialAdDidLoad?.Invoke();
            }
        }

        /// <summary>
        /// A viewing ends with the ad closed.
        /// </summary>
        public void Show()
        {
            if (Present())
            {
                InterstitialAdDidClose?.Invoke();
            }
        }
    }

    public class RewardedVideoAd : Ad
    {
        public Action RewardedVideoAdDidLoad;
        public Action<string> RewardedVideoAdDidFailWithError;
        public Action RewardedVideoAdDidClose;
        public Action RewardedVideoAdComplete;
        public Action RewardedVideoAdDidSucceed;
        public Action RewardedVideoAdDidFail;

        public RewardedVideoAd(string placementId) : base("rewarded video", placementId)
        {
        }

        public void LoadAd()
        {
            if (Fill())
            {
                RewardedVideoAdDidLoad?.Invoke();
            }
        }

        /// <summary>
        /// A viewing completes the video, then closes the ad.
        /// </summary>
        public void Show()
        {
            if (Present())
            {
                RewardedVideoAdComplete?.Invoke();
                RewardedVideoAdDidClose?.Invoke();
            }
        }
    }
}
