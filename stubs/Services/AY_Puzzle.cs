// Stand-in for the puzzle server: stores created puzzles and fetches them by id.
using System;
using System.Text.Json.Nodes;

namespace RalbeVex.Public
{
    public static class AY_Puzzle
    {
        private const string State = "puzzles";

        // Stores a puzzle under the next number: (0, id); (1, null) no level; (2, null) offline.
        public static void StorePuzzle(string levelJson, Action<int, string> callback)
        {
            if (!AY_ServerState.Online() || string.IsNullOrEmpty(levelJson))
            {
                callback?.Invoke(AY_ServerState.Online() ? 1 : 2, null);
                return;
            }
            JsonObject state = AY_ServerState.Load(State);
            // Numbers from 32^3 on: ids of at least 4 characters, as FetchPuzzleDialog asks.
            int number = state["next"] != null ? state["next"].GetValue<int>() : 32768;
            string id = GameUtils.Base10To32(number);
            state["next"] = number + 1;
            JsonObject puzzles = state["puzzles"] as JsonObject ?? new JsonObject();
            puzzles[id.ToUpperInvariant()] = new JsonObject { ["level"] = levelJson, ["passes"] = 0 };
            state["puzzles"] = puzzles;
            AY_ServerState.Save(State, state);
            callback?.Invoke(0, id);
        }

        // Callback gets result (0 found, 1 not found, 2 service error) and the level JSON.
        public static void FetchPuzzle(string id, Action<int, string> callback)
        {
            JsonObject puzzle = Find(AY_ServerState.Load(State), id);
            if (!AY_ServerState.Online() || puzzle == null)
            {
                callback?.Invoke(AY_ServerState.Online() ? 1 : 2, null);
                return;
            }
            callback?.Invoke(0, AY_ServerState.Text(puzzle["level"]));
        }

        // Counts a pass: 0 counted, 1 unknown id, 2 offline.
        public static void PassPuzzle(string id, Action<int> callback)
        {
            JsonObject state = AY_ServerState.Load(State);
            JsonObject puzzle = Find(state, id);
            if (!AY_ServerState.Online() || puzzle == null)
            {
                callback?.Invoke(AY_ServerState.Online() ? 1 : 2);
                return;
            }
            puzzle["passes"] = puzzle["passes"].GetValue<int>() + 1;
            AY_ServerState.Save(State, state);
            callback?.Invoke(0);
        }

        private static JsonObject Find(JsonObject state, string id)
        {
            return string.IsNullOrEmpty(id) ? null : state["puzzles"]?[id.Trim().ToUpperInvariant()] as JsonObject;
        }
    }
}
