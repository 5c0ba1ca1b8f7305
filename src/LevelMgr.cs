using System;
using System.Collections.Generic;
using System.Globalization;
using RalbeVex.Public;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The level packs and the daily levels of Resources/Data/levels.json. A level number is 1-based
/// over the packs in order; packs and their sub levels are 1-based too.
/// </summary>
public class LevelMgr
{
    private List<PackInfo> _packs = new List<PackInfo>();
    private List<JSONNode> dailyLevels = new List<JSONNode>();
    private DateTime dailyStart;
    private int[] scores;

    // Number of today's daily level: whole days since the daily start, plus one.
    public int CurrentDailyLevel
    {
        // Before the daily start this is 0 or less, which IsReasonableDailyLevel rejects.
        get { return GameUtils.DateDiff(dailyStart, DateTime.Now) + 1; }
    }

    // Number of all pack levels.
    public int levelCount
    {
        // scores starts with a 0 for level 0, so it holds one entry more than there are levels.
        get { return scores.Length - 1; }
    }

    public int packCount
    {
        get { return _packs.Count; }
    }

    public int InitTopReachedLevel
    {
        get { return CurrentDailyLevel - 1; }
    }

    public int InitTopFinishedLevel
    {
        get { return CurrentDailyLevel - 1; }
    }

    public bool IsReasonableDailyLevel
    {
        get { return CurrentDailyLevel >= 1; }
    }

    public bool IsEffectiveDailyLevel
    {
        get { return IsReasonableDailyLevel && CurrentDailyLevel > GameApp.player.DailyTopFinishedLevel; }
    }

    public bool IsCurrentLevelFinished
    {
        // True when today's daily level is already finished.
        get { return IsReasonableDailyLevel && !IsEffectiveDailyLevel; }
    }

    // The packs, in order.
    public List<PackInfo> packs
    {
        get { return _packs; }
    }

    // Loads the levels.
    public void Init()
    {
        JSONNode data = JSONNode.Parse(Resources.Load<TextAsset>("Data/levels").text);
        _packs.Clear();
        dailyLevels.Clear();
        List<int> letters = new List<int>() { 0 };
        JSONNode packsNode = data["packs"];
        for (int p = 0; p < packsNode.Count; p++)
        {
            PackInfo pack = new PackInfo();
            JSONNode levels = packsNode[p]["levels"];
            for (int s = 0; s < levels.Count; s++)
            {
                // letters.Count is the 1-based level number counted across all packs.
                LevelInfo level = new LevelInfo(levels[s], letters.Count);
                pack.levels.Add(level);
                // A running total of the non-null letters. For example, boards with 9 and 16
                // letters give scores 0, 9, 25.
                letters.Add(letters[letters.Count - 1] + level.queue.Replace(LevelInfo.NULL_CHAR.ToString(), "").Length);
            }
            pack.levelCount = pack.levels.Count;
            _packs.Add(pack);
        }
        scores = letters.ToArray();
        JSONNode daily = data["daily"];
        for (int i = 0; i < daily.Count; i++)
        {
            dailyLevels.Add(daily[i]);
        }
        // ParseExact throws unless daily_start is exactly in yyyy-MM-dd form.
        dailyStart = DateTime.ParseExact(data["daily_start"].Value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    // Pack number (1-based) of a level.
    public int ConvertToPack(int level)
    {
        int mainLevel, subLevel;
        ConvertToPackAndSubLevel(level, out mainLevel, out subLevel);
        return mainLevel;
    }

    // Level number inside its pack.
    public int ConvertToSubLevel(int level)
    {
        int mainLevel, subLevel;
        ConvertToPackAndSubLevel(level, out mainLevel, out subLevel);
        return subLevel;
    }

    // Level number of a pack and sub level.
    public int ConvertToLevel(int mainLevel, int subLevel)
    {
        int level = subLevel;
        // A pack number past the last pack adds only the packs that exist.
        for (int p = 0; p < mainLevel - 1 && p < _packs.Count; p++)
        {
            level += _packs[p].levelCount;
        }
        return level;
    }

    // Past the last pack, the level counts on in the last pack.
    public void ConvertToPackAndSubLevel(int level, out int mainLevel, out int subLevel)
    {
        mainLevel = 1;
        subLevel = level;
        // Level 0 or below stays in pack 1 with the same number.
        while (mainLevel < _packs.Count && subLevel > _packs[mainLevel - 1].levelCount)
        {
            subLevel -= _packs[mainLevel - 1].levelCount;
            mainLevel++;
        }
    }

    public bool IsLastLevelOfPack(int level)
    {
        int mainLevel, subLevel;
        ConvertToPackAndSubLevel(level, out mainLevel, out subLevel);
        // Needs at least one pack.
        return subLevel == _packs[mainLevel - 1].levelCount;
    }

    public string GetMainLevelTitle(int mainLevel)
    {
        return AY_Localization.GetText("MainLevelN" + mainLevel);
    }

    public LevelInfo GetLevel(int mainLevel, int subLevel)
    {
        return _packs[mainLevel - 1].levels[subLevel - 1];
    }

    // Daily level n plays the daily entries in turn.
    public LevelInfo GetDailyLevel(int dailyLevel)
    {
        int count = dailyLevels.Count;
        // The double modulo keeps the index in range for zero and negative numbers. For example,
        // with 5 entries, level 0 gives ((-1 % 5) + 5) % 5 = 4. With no entries, the division
        // throws.
        return new LevelInfo(dailyLevels[((dailyLevel - 1) % count + count) % count], dailyLevel);
    }

    // Score range of a level: the scores of the level before it and of the level.
    public void ScoreGetByLevel(int mainLevel, int subLevel, out int from, out int to)
    {
        int level = ConvertToLevel(mainLevel, subLevel);
        // For level 1 the range starts at 0.
        ScoreGetByLevel(level - 1, out from);
        ScoreGetByLevel(level, out to);
    }

    // Score reached at a level: the letters on the boards of all levels up to it.
    public void ScoreGetByLevel(int level, out int score)
    {
        // Clamped, so a level past the last gives the total and a level below 1 gives 0.
        score = scores[Mathf.Max(0, Mathf.Min(level, levelCount))];
    }
}
