// Stand-in for the game's server API: per-user key/values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace RalbeVex.Public
{
    public static class AY_Api
    {
        private const string State = "api";

        public static void SetLargeFBData(string fbId, Dictionary<string, int> values, string tag, string extra)
        {
            SetFBData(fbId, values?.ToDictionary(p => p.Key, p => p.Value.ToString()), tag, extra);
        }

        // Stores the values as strings under the user; lost when offline.
        public static void SetFBData(string fbId, Dictionary<string, string> values, string tag, string extra)
        {
            if (!string.IsNullOrEmpty(fbId) && values != null && AY_ServerState.Online())
            {
                AY_ServerState.Update(State, s =>
                {
                    JsonObject user = s[fbId] as JsonObject ?? new JsonObject();
                    s[fbId] = user;
                    foreach (KeyValuePair<string, string> pair in values)
                    {
                        user[pair.Key] = pair.Value;
                    }
                });
            }
        }

        // Callback gets {"response":{id:{key:value}}} for the users holding an asked key, or null offline.
        public static void GetFBData(List<string> ids, List<string> keys, Action<string> callback)
        {
            if (!AY_ServerState.Online())
            {
                callback?.Invoke(null);
                return;
            }
            JsonObject state = AY_ServerState.Load(State);
            JsonObject response = new JsonObject();
            foreach (string id in ids ?? new List<string>())
            {
                JsonObject found = new JsonObject();
                foreach (KeyValuePair<string, JsonNode> pair in state[id ?? string.Empty] as JsonObject ?? new JsonObject())
                {
                    if (keys == null || keys.Contains(pair.Key))
                    {
                        found[pair.Key] = AY_ServerState.Text(pair.Value);
                    }
                }
                if (found.Count > 0)
                {
                    response[id] = found;
                }
            }
            callback?.Invoke(new JsonObject { ["response"] = response }.ToJsonString());
        }
    }
}
