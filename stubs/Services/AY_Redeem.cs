// Stand-in for the redeem-code server: looks a code up in its table and spends it.
using System;

namespace RalbeVex.Public
{
    public static class AY_Redeem
    {
        public static void FetchRedeem(string code, Action<int> callback)
        {
            throw new NotImplementedException();
        }
    }
}
