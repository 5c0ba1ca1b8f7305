// Stand-in for in-app billing: products and prices from a data file.
using System;
using System.Text.Json.Nodes;
using UnityEngine;

namespace RalbeVex.Public
{
    public static class AY_IAPMgr
    {
        private const string State = "iap";

        // A field of a product, e.g. "localized_price" or "title"; null if unknown.
        public static string GetIapData(string productId, string field)
        {
            return productId == null || field == null ? null : AY_ServerState.Text(AY_ServerState.Shipped("iap")[productId]?[field]);
        }

        // Nothing is ever paid: callback gets 1 (failed), or 0 once after SucceedNextPurchase.
        public static void Purchase(string goodsId, Action<int> callback)
        {
            JsonObject state = AY_ServerState.Load(State);
            bool known = goodsId != null && AY_ServerState.Shipped("iap")[goodsId] is JsonObject;
            int result = known && AY_ServerState.TakeFlag(state, "succeedNext") ? 0 : 1;
            AY_ServerState.List(state, "purchases").Add(new JsonObject { ["goodsId"] = goodsId, ["result"] = result });
            AY_ServerState.Save(State, state);
            Debug.Log("[IAP] purchase " + goodsId + (result == 0 ? " paid" : " failed"));
            callback?.Invoke(result);
        }

        // For tests: the next purchase of a known product succeeds.
        public static void SucceedNextPurchase()
        {
            AY_ServerState.Update(State, s => s["succeedNext"] = true);
        }
    }
}
