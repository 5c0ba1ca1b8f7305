using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// General game helpers.
/// </summary>
public static class GameUtils
{
    // The alphabet of puzzle ids.
    private const string CODE32 = "6B4ALXQ8CJYSNPTEUD73GMK9F5RWHZIV";

    // Calls func after some seconds.
    public static void WaitForSecondsDo(float seconds, Action func)
    {
        // Runs on CoroutineRunner, so the caller needs no MonoBehaviour of its own.
        CoroutineRunner.Instance.StartCoroutine(WaitDo(new WaitForSeconds(seconds), 1, func));
    }

    // Calls func after some frames.
    public static void WaitForFramesDo(int frames, Action func)
    {
        CoroutineRunner.Instance.StartCoroutine(WaitDo(null, frames, func));
    }

    private static IEnumerator WaitDo(object wait, int times, Action func)
    {
        for (int i = 0; i < times; i++)
        {
            // A null yield waits one frame. The seconds wait is yielded once.
            yield return wait;
        }
        func();
    }

    // Seconds left until the next daily level, at the next local midnight.
    public static float DailySurplusTime()
    {
        DateTime now = DateTime.Now;
        // Uses local time, so the wait ends at local midnight.
        return (float)(now.Date.AddDays(1) - now).TotalSeconds;
    }

    public static string Base10To32(int n)
    {
        string ret = string.Empty;
        while (n > 0)
        {
            // Builds the digits from the lowest up. For example, 33 gives "BB".
            ret = CODE32[n % 32] + ret;
            n = n / 32;
        }
        // Zero and negative numbers give CODE32[0].
        return ret == string.Empty ? CODE32[0].ToString() : ret;
    }

    // Converts a base-32 string to a number.
    public static int Base32To10(string value)
    {
        int n = 0;
        foreach (char c in value)
        {
            // An unknown char counts as digit 0. More than six digits can go past int and wrap.
            n = n * 32 + Math.Max(0, CODE32.IndexOf(c));
        }
        return n;
    }

    // Whole days between two dates.
    public static int DateDiff(DateTime from, DateTime to)
    {
        return (to.Date - from.Date).Days;
    }
}
