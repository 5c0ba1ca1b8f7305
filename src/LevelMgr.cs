using System;
using System.Collections.Generic;

/// <summary>
/// The level packs and the daily levels.
/// </summary>
public class LevelMgr
{
    public LevelMgr()
    {
    }

    // Number of the current daily level.
    public int CurrentDailyLevel
    {
        get { throw new NotImplementedException(); }
    }

    // Number of all pack levels.
    public int levelCount
    {
        get { throw new NotImplementedException(); }
    }

    public int packCount
    {
        get { throw new NotImplementedException(); }
    }

    public int InitTopReachedLevel
    {
        get { throw new NotImplementedException(); }
    }

    public int InitTopFinishedLevel
    {
        get { throw new NotImplementedException(); }
    }

    public bool IsEffectiveDailyLevel
    {
        get { throw new NotImplementedException(); }
    }

    public bool IsReasonableDailyLevel
    {
        get { throw new NotImplementedException(); }
    }

    public bool IsCurrentLevelFinished
    {
        get { throw new NotImplementedException(); }
    }

    // The packs, in order.
    public List<PackInfo> packs
    {
        get { throw new NotImplementedException(); }
    }

    // Loads the levels.
    public void Init()
    {
        throw new NotImplementedException();
    }

    // Pack number (1-based) of a level.
    public int ConvertToPack(int level)
    {
        throw new NotImplementedException();
    }

    // Level number inside its pack.
    public int ConvertToSubLevel(int level)
    {
        throw new NotImplementedException();
    }

    // Level number of a pack and sub level.
    public int ConvertToLevel(int mainLevel, int subLevel)
    {
        throw new NotImplementedException();
    }

    public void ConvertToPackAndSubLevel(int level, out int mainLevel, out int subLevel)
    {
        throw new NotImplementedException();
    }

    public bool IsLastLevelOfPack(int level)
    {
        throw new NotImplementedException();
    }

    public string GetMainLevelTitle(int mainLevel)
    {
        throw new NotImplementedException();
    }

    // Score range of a level.
    public void ScoreGetByLevel(int mainLevel, int subLevel, out int from, out int to)
    {
        throw new NotImplementedException();
    }

    // Score reached at a level.
    public void ScoreGetByLevel(int level, out int score)
    {
        throw new NotImplementedException();
    }
}
