using System;

/// <summary>
/// General game helpers.
/// </summary>
public static class GameUtils
{
    // Calls fuc after some seconds.
    public static void WaitForSecondsDo(float seconds, Action fuc)
    {
        throw new NotImplementedException();
    }

    // Calls fuc after some frames.
    public static void WaitForFramesDo(int frames, Action fuc)
    {
        throw new NotImplementedException();
    }

    // Seconds left until the next daily level.
    public static float DailySurplusTime()
    {
        throw new NotImplementedException();
    }

    // Converts a base-32 string to a number.
    public static int Base32To10(string value)
    {
        throw new NotImplementedException();
    }

    // Whole days between two dates.
    public static int DateDiff(DateTime from, DateTime to)
    {
        throw new NotImplementedException();
    }
}
