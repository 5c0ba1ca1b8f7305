using System;

/// <summary>
/// Sharing to social platforms.
/// </summary>
public static class ShareHelper
{
    public enum Platform
    {
        Twitter,
        Facebook
    }

    // Callback gets (success, hasReward).
    public static void Share(Platform p, bool withReward, Action<bool, bool> callback)
    {
        throw new NotImplementedException();
    }
}
