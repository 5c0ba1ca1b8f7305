// Stand-in for the analytics SDK: prints each event.
using UnityEngine;

namespace RalbeVex.Public
{
    public static class AY_GTA
    {
        public static void TrackeventRateView()
        {
            Print("RateView");
        }

        public static void TrackeventTutorialView(string tutorial, string from)
        {
            Print("TutorialView", tutorial, from);
        }

        public static void TrackeventDailyLevelEnter(int state, string from)
        {
            Print("DailyLevelEnter", state, from);
        }

        public static void TrackeventShopView()
        {
            Print("ShopView");
        }

        public static void TrackeventShopClick(string button)
        {
            Print("ShopClick", button);
        }

        public static void TrackeventLevelEnd(int result, int stage, int tryCount, int level)
        {
            Print("LevelEnd", result, stage, tryCount, level);
        }

        public static void TrackeventStageUnlock(string stage, string state, string type)
        {
            Print("StageUnlock", stage, state, type);
        }

        // Any other event, with one detail text.
        public static void Trackevent(string name, string detail)
        {
            Print(name, detail);
        }

        // One line: "[GTA] name arg1 arg2 ...".
        private static void Print(string name, params object[] args)
        {
            Debug.Log("[GTA] " + name + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
        }
    }
}
