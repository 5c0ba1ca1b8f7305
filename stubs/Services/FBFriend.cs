// Stand-in for the Facebook friend record: one profile from the data file.
using System.Collections.Generic;

namespace RalbeVex.Public
{
    public class FBFriend
    {
        public string fbId;
        public string name;
        public string picUrl;

        // Extra values by key, e.g. "Level".
        public Dictionary<string, string> property = new Dictionary<string, string>();
    }
}
