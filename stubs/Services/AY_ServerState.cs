// Shared by the service stand-ins: state files under persistentDataPath/server, and shipped data.
using System;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace RalbeVex.Public
{
    internal static class AY_ServerState
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            WriteIndented = true,
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        // Reads server/<name>.json fresh; missing or broken means empty.
        public static JsonObject Load(string name)
        {
            return Read(Path.Combine(Application.persistentDataPath, "server", name + ".json"));
        }

        public static void Save(string name, JsonObject state)
        {
            string folder = Path.Combine(Application.persistentDataPath, "server");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name + ".json"), state.ToJsonString(Options));
        }

        public static void Update(string name, Action<JsonObject> change)
        {
            JsonObject state = Load(name);
            change(state);
            Save(name, state);
        }

        // Data shipped beside the services: <output>/Services/<name>.json.
        public static JsonObject Shipped(string name)
        {
            return Read(Path.Combine(AppContext.BaseDirectory, "Services", name + ".json"));
        }

        public static bool Online()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool Flag(JsonObject state, string key)
        {
            return state[key]?.GetValue<bool>() == true;
        }

        // A one-shot flag: whether it was set; clears it.
        public static bool TakeFlag(JsonObject state, string key)
        {
            bool set = Flag(state, key);
            state[key] = false;
            return set;
        }

        // The array under key, made if missing.
        public static JsonArray List(JsonObject state, string key)
        {
            if (!(state[key] is JsonArray))
            {
                state[key] = new JsonArray();
            }
            return (JsonArray)state[key];
        }

        // A value as text: strings as they are, other JSON as its text.
        public static string Text(JsonNode node)
        {
            string text;
            return node is JsonValue value && value.TryGetValue(out text) ? text : node?.ToJsonString();
        }

        private static JsonObject Read(string path)
        {
            try
            {
                return JsonNode.Parse(File.ReadAllText(path)) as JsonObject ?? new JsonObject();
            }
            catch (Exception e) when (e is IOException || e is JsonException)
            {
                return new JsonObject();
            }
        }
    }
}
