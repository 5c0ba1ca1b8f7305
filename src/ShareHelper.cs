/*
 * Takes the localized share text, then either opens a tweet page and reports success at once, or
 * passes the text to AY_Facebook with the same completion. That completion grants a reward only
 * once per platform.
 */
using System;
using RalbeVex.Public;
using UnityEngine;

/// <summary>
/// Sharing to social platforms; the first share on each platform may earn a reward.
/// </summary>
public static class ShareHelper
{
    public enum Platform
    {
        Twitter,
        Facebook
    }

    // Callback gets (success, hasReward).
    public static void Share(Platform platform, bool withReward, Action<bool, bool> callback)
    {
        string text = AY_Localization.GetText("ShareText");
        Action<bool> done = (bool success) =>
        {
            string key = platform == Platform.Twitter ? "TwitterShare" : "FBShare";
            // The stored flag limits the reward to one per platform; a failed share or withReward
            // false neither rewards nor sets it.
            bool hasReward = success && withReward && !AY_Data.GetBool("apprecorder", key);
            if (hasReward)
            {
                AY_Data.SetBool("apprecorder", key, true);
            }
            callback(success, hasReward);
        };
        if (platform == Platform.Twitter)
        {
            Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text));
            // Success is reported as soon as the page opens, whether or not anything is posted.
            done(true);
        }
        else
        {
            AY_Facebook.Share(text, done);
        }
    }
}
