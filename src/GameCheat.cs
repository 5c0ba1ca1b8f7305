using System;

/// <summary>
/// Cheat codes.
/// </summary>
public static class GameCheat
{
    // Runs a cheat code; true when it was known.
    public static bool ExecuteCheatCode(string code, bool fromCheatDialog)
    {
        throw new NotImplementedException();
    }
}
