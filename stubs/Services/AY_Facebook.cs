// Stand-in for Facebook sign-in: a local account with profile and friends from a data file.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace RalbeVex.Public
{
    public static class AY_Facebook
    {
        private const string State = "facebook";
        private static FBFriend lastMe;

        // The signed-in user (fbId null when not connected); the same record while unchanged.
        public static FBFriend me
        {
            get
            {
                FBFriend read = IsConnected() ? ToFriend(AY_ServerState.Shipped("facebook")["me"]) : new FBFriend();
                if (lastMe == null || lastMe.fbId != read.fbId)
                {
                    lastMe = read;
                }
                return lastMe;
            }
        }

        // Friends that can be invited, by id.
        public static Dictionary<string, FBFriend> fbInvitableFriends
        {
            get { return ReadFriends("invitable"); }
        }

        // Friends who play, with their values (e.g. "Level"), by id.
        public static Dictionary<string, FBFriend> fbFriends
        {
            get { return ReadFriends("friends"); }
        }

        public static void Init(Action<bool> callback)
        {
            callback?.Invoke(IsConnected());
        }

        public static bool IsConnected()
        {
            return AY_ServerState.Flag(AY_ServerState.Load(State), "connected");
        }

        // Id of the signed-in user, or null.
        public static string GetUserId()
        {
            return me.fbId;
        }

        // Tells whether a user is signed in; does not sign in.
        public static void CheckConnect(Action<bool> callback)
        {
            callback?.Invoke(IsConnected());
        }

        // Signs the local account in; fails offline or after FailNextConnect.
        public static void Connect(Action<bool> callback)
        {
            bool ok = false;
            AY_ServerState.Update(State, s =>
            {
                ok = !AY_ServerState.TakeFlag(s, "failNext") && AY_ServerState.Online();
                s["connected"] = ok || AY_ServerState.Flag(s, "connected");
            });
            callback?.Invoke(ok);
        }

        public static void Disconnect()
        {
            AY_ServerState.Update(State, s => s["connected"] = false);
        }

        // For tests: the next Connect fails.
        public static void FailNextConnect()
        {
            AY_ServerState.Update(State, s => s["failNext"] = true);
        }

        // Records the invite; callback gets false when not connected or nobody was picked.
        public static void InviteFriends(string title, string message, List<string> ids, Action<bool> callback)
        {
            bool ok = IsConnected() && ids != null && ids.Count > 0;
            if (ok)
            {
                AY_ServerState.Update(State, s => ids.ForEach(id => AY_ServerState.List(s, "invited").Add(id)));
            }
            callback?.Invoke(ok);
        }

        // Posts to the user's feed through the share dialog, which needs no sign-in; callback gets false when offline.
        public static void Share(string text, Action<bool> callback)
        {
            bool ok = AY_ServerState.Online();
            if (ok)
            {
                AY_ServerState.Update(State, s => AY_ServerState.List(s, "posts").Add(text));
            }
            callback?.Invoke(ok);
        }

        private static Dictionary<string, FBFriend> ReadFriends(string key)
        {
            Dictionary<string, FBFriend> friends = new Dictionary<string, FBFriend>();
            if (IsConnected() && AY_ServerState.Shipped("facebook")[key] is JsonArray list)
            {
                foreach (JsonNode node in list)
                {
                    FBFriend friend = ToFriend(node);
                    friends[friend.fbId] = friend;
                }
            }
            return friends;
        }

        private static FBFriend ToFriend(JsonNode node)
        {
            FBFriend friend = new FBFriend();
            friend.fbId = AY_ServerState.Text(node["fbId"]);
            friend.name = AY_ServerState.Text(node["name"]);
            friend.picUrl = AY_ServerState.Text(node["picUrl"]) ?? string.Empty;
            foreach (KeyValuePair<string, JsonNode> pair in node["property"] as JsonObject ?? new JsonObject())
            {
                friend.property[pair.Key] = AY_ServerState.Text(pair.Value);
            }
            return friend;
        }
    }
}
