// Stand-in for Facebook sign-in: a local account with profile and friends from a data file.
using System;
using System.Collections.Generic;

namespace RalbeVex.Public
{
    public static class AY_Facebook
    {
        // The signed-in user.
        public static FBFriend me
        {
            get { throw new NotImplementedException(); }
        }

        // Friends that can be invited, by id.
        public static Dictionary<string, FBFriend> fbInvitableFriends
        {
            get { throw new NotImplementedException(); }
        }

        public static void Init(Action<bool> callback)
        {
            throw new NotImplementedException();
        }

        public static bool IsConnected()
        {
            throw new NotImplementedException();
        }

        // Id of the signed-in user, or null.
        public static string GetUserId()
        {
            throw new NotImplementedException();
        }

        // Connects if needed; callback gets success.
        public static void CheckConnect(Action<bool> callback)
        {
            throw new NotImplementedException();
        }

        public static void InviteFriends(string title, string message, List<string> ids, Action<bool> callback)
        {
            throw new NotImplementedException();
        }
    }
}
