// Stand-in for the in-app web view: opens the support URL.
using UnityEngine;

namespace RalbeVex.Public
{
    public static class AY_WebView
    {
        // Opens the support page named by appcfg's support_url.
        public static void ShowSupport()
        {
            Application.OpenURL(AY_Data.GetString("appcfg", "support_url", "https://wordful.example/support"));
        }
    }
}
