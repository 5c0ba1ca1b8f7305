// Stand-in for the redeem-code server: looks a code up in its table and spends it.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace RalbeVex.Public
{
    public static class AY_Redeem
    {
        private const string State = "redeem";

        // Callback gets 0 when the code's action went to the app, 1 unknown or spent, 2 offline.
        public static void FetchRedeem(string code, Action<int> callback)
        {
            if (!AY_ServerState.Online())
            {
                callback?.Invoke(2);
                return;
            }
            string key = (code ?? string.Empty).Trim().ToUpperInvariant();
            JsonObject state = AY_ServerState.Load(State);
            JsonObject spent = state["spent"] as JsonObject ?? new JsonObject();
            JsonNode action = AY_ServerState.Shipped("redeem").FirstOrDefault(p => p.Key.ToUpperInvariant() == key).Value;
            if (action == null || spent.ContainsKey(key))
            {
                callback?.Invoke(1);
                return;
            }
            bool handled = AY_BaseGameApp.DealRedeem(SimpleJSON.JSONNode.Parse(action.ToJsonString()));
            Debug.Log("[Redeem] " + key + (handled ? " redeemed" : " redeemed, not handled by the app"));
            spent[key] = DateTime.Now.ToString("s");
            state["spent"] = spent;
            AY_ServerState.Save(State, state);
            callback?.Invoke(0);
        }
    }
}
