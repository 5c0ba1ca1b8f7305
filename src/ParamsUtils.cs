/*
 * Holds fixed defaults for named game parameters, which GetDefault reads.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Default values of the game parameters.
/// </summary>
public static class ParamsUtils
{
    private static Dictionary<string, object> defaults = new Dictionary<string, object>()
    {
        { "init_hint", 5 },
        { "nt_gift_hint", 3 },
        { "sa_gift_hint", 2 },
        { "sol_cost_hint", 5 },
        { "qu_reward", 3 },
        { "dp_reward_hint", 1 },
        { "rv_reward", 1 },
        { "dp_ad", 0 },
        { "dp_ad_btn", 1 },
        { "levelup_reward", 3 },
        { "levelup_reward_per", "1-1" },
        { "process_fix_ver", 0 },
        { "nt_reqshown_ver", "0-0" },
    };

    public static T GetDefault<T>(string key)
    {
        object value;
        // The cast unboxes, so T must be the stored type: GetDefault<int>("init_hint") gives 5,
        // while long would throw. An unknown key gives default(T).
        return defaults.TryGetValue(key, out value) ? (T)value : default(T);
    }
}
