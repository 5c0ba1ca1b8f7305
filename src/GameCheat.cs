using System.Reflection;
using RalbeVex.Public;
using SYVORIX.UIFrame;

/// <summary>
/// Cheat codes: gotolevel&lt;N&gt;, and the name of a Player test flag (without its underscore) to toggle it.
/// </summary>
public static class GameCheat
{
    // Runs a cheat code; true when it was known.
    public static bool ExecuteCheatCode(string code, bool showMessage)
    {
        string result = null;
        int level;
        FieldInfo flag = typeof(Player).GetField("_" + code);
        if (code.StartsWith("gotolevel") && int.TryParse(code.Substring("gotolevel".Length), out level))
        {
            AY_Data.SetInt("apprecorder", "Level", level);
            GameApp.player.GetLocalRecoder();
            result = "Level " + level;
        }
        else if (flag != null && flag.FieldType == typeof(bool) && code.EndsWith("_test"))
        {
            bool on = !(bool)flag.GetValue(GameApp.player);
            flag.SetValue(GameApp.player, on);
            result = code + (on ? " on" : " off");
        }
        if (showMessage)
        {
            AY_ViewManager.ShowMessage("Cheat", result != null ? result : "Unknown code " + code);
        }
        return result != null;
    }
}
