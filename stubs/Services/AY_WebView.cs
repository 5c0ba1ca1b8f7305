// Stand-in for the in-app web view: opens the support URL.
using System;

namespace RalbeVex.Public
{
    public static class AY_WebView
    {
        public static void ShowSupport()
        {
            throw new NotImplementedException();
        }
    }
}
