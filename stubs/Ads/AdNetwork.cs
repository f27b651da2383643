// Stand-in for the mobile ad network's SDK (banner, interstitial and rewarded video) that AdsManager talks to, written for this project (no ad network here).
using UnityEngine;

namespace Ads
{
    public static class AdNetwork
    {
        static bool _rewardedVideoLoaded;

        static AdNetwork()
        {
            Host.onReset += () => { _rewardedVideoLoaded = false; };
        }

        /// <summary>No video is loaded unless a test says so here.</summary>
        public static void SetRewardedVideoLoaded(bool loaded) { _rewardedVideoLoaded = loaded; }
        public static bool IsRewardedVideoLoaded() { return _rewardedVideoLoaded; }
        public static void ShowBanner() { }
        public static void HideBanner() { }
        public static void ShowInterstitial() { }
    }
}
