// Stand-in for the ads SDK: no ad is ever filled.
using System;

namespace RalbeVex.Public
{
    public static class AY_AdsUtils
    {
        public static bool IsRemoveAds()
        {
            throw new NotImplementedException();
        }

        public static float GetADBannerHeight()
        {
            throw new NotImplementedException();
        }

        // Callback gets 0 when the ad was watched.
        public static void ShowRewardAd(Action<int> callback)
        {
            throw new NotImplementedException();
        }
    }
}
