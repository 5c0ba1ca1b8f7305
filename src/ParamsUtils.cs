using System;

/// <summary>
/// Default values of the game parameters.
/// </summary>
public static class ParamsUtils
{
    public static T GetDefault<T>(string key)
    {
        throw new NotImplementedException();
    }
}
