// Stand-in for the ads SDK: no ad is ever filled.
using System;
using UnityEngine;

namespace RalbeVex.Public
{
    public static class AY_AdsUtils
    {
        public static void Init()
        {
            Debug.Log("[Ads] stand-in started: no ads are filled");
        }

        public static bool IsRemoveAds()
        {
            return false;
        }

        // No banner is shown.
        public static float GetADBannerHeight()
        {
            return 0f;
        }

        // No reward ad is filled: the callback gets 1, not watched.
        public static void ShowRewardAd(Action<int> callback)
        {
            Debug.Log("[Ads] no reward ad filled");
            callback?.Invoke(1);
        }
    }
}
