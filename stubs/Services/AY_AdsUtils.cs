// Stand-in for the ads SDK: no ad is ever filled.
using System;
using UnityEngine;

namespace RalbeVex.Public
{
    public static class AY_AdsUtils
    {
        private const string State = "ads";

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

        // Callback gets 0 when the ad was watched: only once after WatchNextAd, else 1.
        public static void ShowRewardAd(Action<int> callback)
        {
            bool watched = false;
            AY_ServerState.Update(State, s => watched = AY_ServerState.TakeFlag(s, "watchNext"));
            Debug.Log(watched ? "[Ads] reward ad watched" : "[Ads] no reward ad filled");
            callback?.Invoke(watched ? 0 : 1);
        }

        // For tests: the next reward ad counts as watched.
        public static void WatchNextAd()
        {
            AY_ServerState.Update(State, s => s["watchNext"] = true);
        }
    }
}
