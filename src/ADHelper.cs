using RalbeVex.Public;

/// <summary>
/// Game-side ads setup.
/// </summary>
public static class ADHelper
{
    public static void Init()
    {
        AY_AdsUtils.Init();
    }
}
