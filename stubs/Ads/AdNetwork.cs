// Stand-in for the mobile ad network's SDK (banner, interstitial and rewarded video) that AdsManager talks to, written for this project (no ad network here).
using System.Collections.Generic;
using UnityEngine;

namespace Ads
{
    public static class AdNetwork
    {
        /// <summary>What the game asked the network to show, in order: "Banner", "Interstitial".</summary>
        public static readonly List<string> shown = new List<string>();
        public static bool bannerVisible;
        static bool _rewardedVideoLoaded;

        static AdNetwork()
        {
            Host.onReset += () => { shown.Clear(); bannerVisible = false; _rewardedVideoLoaded = false; };
        }

        /// <summary>No video is loaded unless a test says so here.</summary>
        public static void SetRewardedVideoLoaded(bool loaded) { _rewardedVideoLoaded = loaded; }
        public static bool IsRewardedVideoLoaded() { return _rewardedVideoLoaded; }
        public static void ShowBanner() { bannerVisible = true; shown.Add("Banner"); }
        public static void HideBanner() { bannerVisible = false; }
        public static void ShowInterstitial() { shown.Add("Interstitial"); }
    }
}
