// Stand-in for Unity Ads (UnityEngine.Advertisements), which is not rebuilt here: no ad service is
// reached. A placement is ready once initialized on a supported platform, and Show writes a line to
// the console in place of the screen. In a Unity project the real SDK replaces this file.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// How a viewing ended.
    /// </summary>
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    /// <summary>
    /// Options of one Show.
    /// </summary>
    public class ShowOptions
    {
        /// <summary>
        /// Called with the result when the viewing ends.
        /// </summary>
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>
    /// Unity Ads.
    /// </summary>
    public static class Advertisement
    {
        /// <summary>
        /// Whether this platform has Unity Ads; set only by tests.
        /// </summary>
        public static bool isSupported = true;

        private static bool mInitialized = false;

        /// <summary>
        /// Starts Unity Ads for the game.
        /// </summary>
        public static void Initialize(string gameId)
        {
            mInitialized = true;
        }

        /// <summary>
        /// Whether the placement has an ad to show.
        /// </summary>
        public static bool IsReady(string placementId)
        {
            return isSupported && mInitialized;
        }

        /// <summary>
        /// Shows the placement's ad, then calls back with Finished.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            if (IsReady(placementId))
            {
                Console.WriteLine("Unity Ads video shown: " + placementId);
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
