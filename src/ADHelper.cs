using System;

/// <summary>
/// Game-side ads setup.
/// </summary>
public static class ADHelper
{
    public static void Init()
    {
        throw new NotImplementedException();
    }
}
