// Stand-in for the game's server API: per-user key/values.
using System;
using System.Collections.Generic;

namespace RalbeVex.Public
{
    public static class AY_Api
    {
        public static void SetLargeFBData(string fbId, Dictionary<string, int> values, string tag, string extra)
        {
            throw new NotImplementedException();
        }

        public static void SetFBData(string fbId, Dictionary<string, string> values, string tag, string extra)
        {
            throw new NotImplementedException();
        }

        // Callback gets the JSON answer, or null/empty on failure.
        public static void GetFBData(List<string> ids, List<string> keys, Action<string> callback)
        {
            throw new NotImplementedException();
        }
    }
}
