// Stand-in for the analytics SDK: prints each event.
using System;

namespace RalbeVex.Public
{
    public static class AY_GTA
    {
        public static void TrackeventRateView()
        {
            throw new NotImplementedException();
        }

        public static void TrackeventTutorialView(string tutorial, string from)
        {
            throw new NotImplementedException();
        }

        public static void TrackeventDailyLevelEnter(int state, string from)
        {
            throw new NotImplementedException();
        }

        public static void TrackeventShopView()
        {
            throw new NotImplementedException();
        }

        public static void TrackeventShopClick(string button)
        {
            throw new NotImplementedException();
        }

        public static void TrackeventLevelEnd(int result, int stage, int tryCount, int level)
        {
            throw new NotImplementedException();
        }

        public static void TrackeventStageUnlock(string stage, string state, string type)
        {
            throw new NotImplementedException();
        }
    }
}
