using System;
using UnityEngine.Events;

/// <summary>
/// The player's hints: gifts and purchases.
/// </summary>
public static class HintMgr
{
    // Fires with (feedback 0 success / 1 failed / 2 cancel, count, goodsId).
    public static UnityEvent<int, int, string> onBuyResult = new UnityEvent<int, int, string>();

    public static void Init()
    {
        throw new NotImplementedException();
    }

    // Adds hints after delay seconds.
    public static void IncreaseHint(int count, int source, string tag, float delay)
    {
        throw new NotImplementedException();
    }

    public static void BuyHint(string goodsId)
    {
        throw new NotImplementedException();
    }

    public static void TryBuyAgain(string goodsId)
    {
        throw new NotImplementedException();
    }
}
