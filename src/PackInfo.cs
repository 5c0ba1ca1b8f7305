using System.Collections.Generic;

/// <summary>
/// One level pack.
/// </summary>
public class PackInfo
{
    // Number of levels in the pack.
    public int levelCount;
    // Special titles by field name.
    public Dictionary<string, string> specTitles = new Dictionary<string, string>();
    // The pack's levels, in order.
    public List<LevelInfo> levels = new List<LevelInfo>();
}
