// Stand-in for in-app billing: products and prices from a data file.
using System;

namespace RalbeVex.Public
{
    public static class AY_IAPMgr
    {
        // A field of a product, e.g. "localized_price" or "title".
        public static string GetIapData(string productId, string field)
        {
            throw new NotImplementedException();
        }
    }
}
