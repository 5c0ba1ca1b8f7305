using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine.Events;

/// <summary>
/// The player's hints: gifts, purchases and their use. The count is kept in AY_Data.
/// </summary>
public static class HintMgr
{
    // Fires with (feedback 0 success / 1 failed / 2 cancel, count, goodsId).
    public static UnityEvent<int, int, string> onBuyResult = new UnityEvent<int, int, string>();

    // Fires with the new count.
    public static UnityEvent<int> onHintChanged = new UnityEvent<int>();

    public static int count
    {
        get { return AY_Data.GetInt("apprecorder", "Hint", ParamsUtils.GetDefault<int>("init_hint")); }
        private set
        {
            AY_Data.SetInt("apprecorder", "Hint", value);
            onHintChanged.Invoke(value);
        }
    }

    public static void Init()
    {
        count = count;
    }

    // Adds hints, then after delay seconds tells the player.
    public static void IncreaseHint(int count, int source, string tag, float delay)
    {
        HintMgr.count += count;
        AY_GTA.Trackevent("HintIncrease", source + " " + tag);
        GameUtils.WaitForSecondsDo(delay, () =>
        {
            AY_ViewManager.ShowMessage("Hint", string.Format(AY_Localization.GetText(count > 1 ? "HintGet_Plural" : "HintGet_Single"), count));
        });
    }

    // Spends hints; false when there are not enough.
    public static bool UseHint(int used)
    {
        if (count < used)
        {
            return false;
        }
        count -= used;
        return true;
    }

    public static void BuyHint(string goodsId)
    {
        AY_IAPMgr.Purchase(goodsId, (int feedback) =>
        {
            int bought = 0;
            if (feedback == 0)
            {
                int.TryParse(AY_IAPMgr.GetIapData(goodsId, "hint"), out bought);
                count += bought;
            }
            AY_GTA.Trackevent("HintBuy", goodsId + " " + feedback);
            onBuyResult.Invoke(feedback, bought, goodsId);
        });
    }

    public static void TryBuyAgain(string goodsId)
    {
        BuyHint(goodsId);
    }
}
