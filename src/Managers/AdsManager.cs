using UnityEngine;

namespace Game.Managers
{
    /// <summary>
    /// Passes the game's ad requests on to the ad network.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        public static AdsManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void ShowBanner()
        {
            Ads.AdNetwork.ShowBanner();
        }

        public void HideBanner()
        {
            Ads.AdNetwork.HideBanner();
        }

        public void ShowInterstitial()
        {
            Ads.AdNetwork.ShowInterstitial();
        }

        public bool IsRewardedVideoLoaded()
        {
            return Ads.AdNetwork.IsRewardedVideoLoaded();
        }
    }
}
