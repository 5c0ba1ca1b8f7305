/*
 * Keeps the player's level progress and per-level hint records, and moves them between local
 * storage (AY_Data) and a remote per-user store reached through AY_Api with the AY_Facebook id.
 * Two PlayerRecoder instances hold the local and remote copies. Each win handler builds a
 * LevelWinInfo snapshot, may grant hint rewards, raises the copies and saves or posts a copy only
 * when it grew. InitData or GetLocalRecoder has to run before the level properties mean anything,
 * because the recorders start at level 1. Level records are underscore-separated strings that are
 * parsed, and rebuilt when they don't fit the level's word count. A small generic layer reads and
 * writes typed values locally, remotely and as one-shot event flags.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using RalbeVex.Public;

public class Player
{
	#region setting test
	public bool _win_main_panel_test;
	public bool _win_all_panel_test;
	public bool _rate_test;
    public bool _qu_test;
    public bool _non_invitable_friends_test;
    public bool _onekey_test;
	#endregion

	#region ClientInfo
	public string fbId
	{
		get { return AY_Facebook.me.fbId; }
	}

	public bool IsFBConnected()
	{
		return AY_Facebook.IsConnected();
	}
	#endregion

	private LevelMgr levelMgr
	{
		get { return GameApp.levelMgr; }
	}

	#region Recorder
	/// <summary>
	/// One copy of the progress counters; the class keeps two of them, local and remote, that are
	/// raised independently and compared with Mathf.Max where both matter.
	/// </summary>
	public class PlayerRecoder
	{
		/// <summary>
		/// Every Time Level will + 1
		/// For level = 0, in Level.xml, It is the first level bu for player, 0 means Intro Level or player user not know how to play.
		/// So we need to add 1 to do anything.
		/// But we need save datas in Level, so we need -1 before posting it to remote.
		/// </summary>
		public int Level = 1;
		public int DailyTopReachedLevel = 1;
		public int DailyTopFinishedLevel;

		/// <summary>
		/// Splits the flat Level into pack and position-in-pack through GameApp.levelMgr, so it
		/// only gives sensible values once the level manager is loaded.
		/// </summary>
		public int MainLevel
		{
			get { return GameApp.levelMgr.ConvertToPack(Level); }
		}
		public int SubLevel
		{
			get { return GameApp.levelMgr.ConvertToSubLevel(Level); }
		}
	}

    /// <summary>
    /// Remote copy. Within this class, GetRemoteRecoder fills only its Level, so its daily fields
    /// change only through the SaveDaily* methods during this run.
    /// </summary>
    private PlayerRecoder remoteRecoder = new PlayerRecoder();
    private PlayerRecoder localRecoder = new PlayerRecoder();

    #region Datas
    /// <summary>
    /// Top progress comes from the local copy only, even after a remote read returned a higher
    /// Level.
    /// </summary>
    public int TopLevel
    {
        get { return localRecoder.Level; }
    }
    public int TopMainLevel
    {
        get { return levelMgr.ConvertToPack(TopLevel); }
    }
    public int TopSubLevel
    {
        get { return levelMgr.ConvertToSubLevel(TopLevel); }
    }
    /// <summary>
    /// Takes the higher of the two copies, so a gain recorded in either one counts.
    /// </summary>
    public int DailyTopReachedLevel
    {
        get 
		{ 
			return Mathf.Max(localRecoder.DailyTopReachedLevel, remoteRecoder.DailyTopReachedLevel);
		}
    }
    public int DailyTopFinishedLevel
    {
        get
        {
            return Mathf.Max(localRecoder.DailyTopFinishedLevel, remoteRecoder.DailyTopFinishedLevel);
        }
    }
    #endregion

    #region Selections
    public class LevelWinInfo
    {
        public int Mode; // 0为普通模式 1为每日挑战模式 2为获取的谜题模式
        public int SelectedLevel;
        public int SelectedSubLevel;
        public int SelectedMainLevel;
        public bool IsNewLevel;
        public bool IsMainLevelFinished;
        public bool IsAllLevelFinished;
        public bool HasMainLevelReward;//是否当前关卡包有奖励
        /// <summary>
        /// Two values filled by levelMgr.ScoreGetByLevel for the selected pack and sub-level.
        /// </summary>
        public int[] Score = new int[2];
    }

    private LevelWinInfo _lastLevelWinInfo;
    public LevelWinInfo lastLevelWinInfo
    {
        get { return _lastLevelWinInfo; }
    }

    #region Normal
	private int selectedDailyLevel;
    /// <summary>
    /// Rebuilt on each read from the selected pack and sub-level, so setting SelectedMainLevel or
    /// SelectedSubLevel directly moves it.
    /// </summary>
    public int SelectedLevel
    {
        get
        {
            return levelMgr.ConvertToLevel(SelectedMainLevel, selectedSubLevel);
        }
    }
    public int SelectedDailyLevel
    {
        get { return selectedDailyLevel; }
        set { selectedDailyLevel = value; }
    }

    /// <summary>
    /// Splits a flat level back into the two selected fields; this is the only way the class moves
    /// the selection by a level count.
    /// </summary>
    private void SetSelectedLevel(int level)
    {
        levelMgr.ConvertToPackAndSubLevel(level, out selectedMainLevel, out selectedSubLevel);
    }

    int selectedMainLevel;
    public int SelectedMainLevel
    {
        get { return selectedMainLevel; }
        set { selectedMainLevel = value; }
    }
    
    int selectedSubLevel;
    public int SelectedSubLevel
    {
        get { return selectedSubLevel; }
        set { selectedSubLevel = value; }
    }

    /// <summary>
    /// Advances the selection by count, then lifts localRecoder.Level only if the new selection
    /// passes it, which makes replaying an old level leave progress alone. The remote copy is then
    /// matched to the local one whenever they differ. With saveNow false both copies change in
    /// memory but nothing is saved or posted.
    /// </summary>
    private void IncreaseLevel(int count = 1, bool saveNow = true)
    {
		SetSelectedLevel(SelectedLevel + count);
		if(SelectedLevel > localRecoder.Level)
		{
			localRecoder.Level = SelectedLevel;
			if (saveNow)
			{
				SaveRecoderToLocal();
			}
		}
		if (remoteRecoder.Level != localRecoder.Level)
		{
			remoteRecoder.Level = localRecoder.Level;
			if (saveNow)
			{
				PostRecoderToRemote();
			}
		}
    }

    // Will be called before increase level
    public bool IsNewLevel()
    {
        // True when the selection is at or beyond the top reached level; it is only meaningful
        // before IncreaseLevel moves the selection.
        return SelectedLevel >= TopLevel;
    }

    // Will be called before increase level
    private bool IsAllLevelFinished()
    {
        return SelectedLevel >= GameApp.levelMgr.levelCount;
    }

    private bool IsMainLevelFinished()
    {
        // Whether the selected level closes its pack, as decided by levelMgr.IsLastLevelOfPack.
        return GameApp.levelMgr.IsLastLevelOfPack(SelectedLevel);
    }

	/// <summary>
	/// Compares with the local reached value only; a higher remote value doesn't count here.
	/// </summary>
	public bool IsCurrentDailyLevelUnReached()
	{
		return levelMgr.CurrentDailyLevel > localRecoder.DailyTopReachedLevel;
	}

	public bool IsCurrentDailyLevelStrange()
	{
		return levelMgr.CurrentDailyLevel < localRecoder.DailyTopReachedLevel;
	}

	/// <summary>
	/// Each copy is raised on its own, so one that is already ahead is left as is, and a write to
	/// storage or the remote store happens only for the copy that grew.
	/// </summary>
	public void SaveDailyTopReachedLevel()
	{
		if (levelMgr.CurrentDailyLevel > localRecoder.DailyTopReachedLevel)
		{
			localRecoder.DailyTopReachedLevel = levelMgr.CurrentDailyLevel;
			SaveRecoderToLocal();
		}
		if (levelMgr.CurrentDailyLevel > remoteRecoder.DailyTopReachedLevel)
		{
			remoteRecoder.DailyTopReachedLevel = levelMgr.CurrentDailyLevel;
			PostRecoderToRemote();
		}
	}

	/// <summary>
	/// A daily level pays out only when it is above the finished mark in both copies; a level
	/// finished on either side earns nothing.
	/// </summary>
	bool isRewardDailyLevel(int dailyLevel)
	{
		return dailyLevel > localRecoder.DailyTopFinishedLevel && dailyLevel > remoteRecoder.DailyTopFinishedLevel;
	}

	public void SaveDailyTopFinishedLevel(int saveDailyLevel)
	{
		if (saveDailyLevel > localRecoder.DailyTopFinishedLevel)
		{
			localRecoder.DailyTopFinishedLevel = saveDailyLevel;
			SaveRecoderToLocal();
		}
		if (saveDailyLevel > remoteRecoder.DailyTopFinishedLevel)
		{
			remoteRecoder.DailyTopFinishedLevel = saveDailyLevel;
			PostRecoderToRemote();
		}
	}

	#endregion

	#region fetch
	string _fetchedPuzzleID;
	public string fetchedPuzzleID
	{
		get { return _fetchedPuzzleID; }
		set { _fetchedPuzzleID = value; }
	}

	/// <summary>
	/// Converts the base-32 text id with GameUtils.Base32To10.
	/// </summary>
	public int fetchedPuzzleID_Base10
	{
		get { return GameUtils.Base32To10(_fetchedPuzzleID); }
	}

	LevelInfo _fetchedPuzzle;
	public LevelInfo fetchedPuzzle
	{
		get { return _fetchedPuzzle; }
		set { _fetchedPuzzle = value; }
	}
	#endregion
    #endregion

    #region Level win
    // For levels, user already are allowed to do next level.
    /// <summary>
    /// Save for normal mode level win
    /// </summary>
    public LevelWinInfo HandleNormalLevelUp(int tryPressCount, float packRewardAlertDelay = 0.017f)
    {
        // The snapshot is filled before IncreaseLevel runs, because IsNewLevel,
        // IsMainLevelFinished and IsAllLevelFinished all read the selection that IncreaseLevel
        // moves.
        LevelWinInfo winInfo = new LevelWinInfo();
        winInfo.Mode = 0;
        winInfo.SelectedLevel = SelectedLevel;
        winInfo.SelectedSubLevel = SelectedSubLevel;
        winInfo.SelectedMainLevel = SelectedMainLevel;
        winInfo.IsNewLevel = IsNewLevel();
        winInfo.IsMainLevelFinished = IsMainLevelFinished();
        winInfo.IsAllLevelFinished = IsAllLevelFinished();

        levelMgr.ScoreGetByLevel(SelectedMainLevel, SelectedSubLevel, out winInfo.Score[0], out winInfo.Score[1]);

        // A pack reward needs a first-time clear of a pack's last level that is not the last level
        // overall.
        if(!IsAllLevelFinished() && winInfo.IsNewLevel && winInfo.IsMainLevelFinished)
        {
			// The parameter is "start-step". For "3-5", startNum is 3 and endNum is 5, so packs 3,
			// 8, 13 and so on pay out. A single "4" gives 4 and 4, so packs 4, 8, 12 pay out. An
			// empty string keeps both at 1, and a part that fails to parse becomes 0 and is raised
			// to 1, so every pack from 1 on pays out.
			string reward_per = AY_Data.GetString("appparams", "levelup_reward_per", ParamsUtils.GetDefault<string>("levelup_reward_per"));
			string[] split = reward_per.Split(new char[] { '-' }, System.StringSplitOptions.RemoveEmptyEntries);
			int startNum = 1;
			int endNum = 1;
			if (split.Length >= 1)
			{
				int.TryParse(split[0], out startNum);
				int.TryParse(split[0], out endNum);//如果只有一个参数，保证这两个一样
			}
			if (split.Length >= 2)
			{
				int.TryParse(split[0], out startNum);
				int.TryParse(split[1], out endNum);
			}
			startNum = Mathf.Max(1, startNum);
			endNum = Mathf.Max(1, endNum);
            if (SelectedMainLevel >= startNum)
			{
				// The modulo test already covers the start pack itself, because 0 % endNum is 0;
				// endNum is at least 1, so the modulo can't divide by zero.
				if(SelectedMainLevel == startNum || (SelectedMainLevel - startNum) % endNum == 0)
				{
					winInfo.HasMainLevelReward = true;
					int hint_count = AY_Data.GetInt("appparams", "levelup_reward", ParamsUtils.GetDefault<int>("levelup_reward"));
					HintMgr.IncreaseHint(hint_count, 3, (hint_count).ToString() + "_0", packRewardAlertDelay);
				}
            }
        }
        AY_GTA.TrackeventLevelEnd(1, SelectedMainLevel, tryPressCount, SelectedLevel);
        // Reads TopMainLevel before IncreaseLevel, so TopMainLevel + 1 is the pack about to open.
        if (IsNewLevel() && IsMainLevelFinished())
        {
            AY_GTA.TrackeventStageUnlock((TopMainLevel + 1).ToString() + "_"
                + AY_Localization.GetText("MainLevelN" + (TopMainLevel + 1).ToString(), "FinishGame"), "0", "2");
        }

        // Moves the selection one level on and saves the new top level at once.
        IncreaseLevel();

		_lastLevelWinInfo = winInfo;
        return winInfo;
    }
    // For daily puzzles, user will finish todays' game.
    /// <summary>
    /// Save for daily level win
    /// </summary>
    public LevelWinInfo HandleDailyLevelWin(int dailyLevel, int mapSize, int tryPressCount)
	{
        LevelWinInfo winInfo = new LevelWinInfo();
        winInfo.Mode = 1;
        winInfo.SelectedLevel = dailyLevel;
        winInfo.SelectedSubLevel = 0;
        winInfo.SelectedMainLevel = 0;
        winInfo.IsNewLevel = false;
        winInfo.IsMainLevelFinished = false;
        winInfo.IsAllLevelFinished = false;
        
		// The reward check has to come before SaveDailyTopFinishedLevel; after the save, the same
		// level is no longer above the finished mark and would never pay out.
		if (isRewardDailyLevel(dailyLevel))
		{
			int hint_count = AY_Data.GetInt("appparams", "dp_reward_hint", ParamsUtils.GetDefault<int>("dp_reward_hint"));
			HintMgr.IncreaseHint(hint_count, 3, (hint_count).ToString() + "_0", 0.017f);
		}

		SaveDailyTopFinishedLevel(dailyLevel);
		NotificationMgr.ModifyDailyNotificationOnDailyFinished();

		AY_GTA.TrackeventLevelEnd(1, mapSize, 
                tryPressCount, 0);

		_lastLevelWinInfo = winInfo;
        return winInfo;
    }
    // For fetched puzzles, user will finish todays' game.
    public LevelWinInfo HandleFetchedLevelWin(int mapSize, int tryPressCount)
    {
        LevelWinInfo winInfo = new LevelWinInfo();
        winInfo.Mode = 2;
        winInfo.SelectedLevel = 0;
        winInfo.SelectedSubLevel = 0;
        winInfo.SelectedMainLevel = 0;
        winInfo.IsNewLevel = false;
        winInfo.IsMainLevelFinished = false;
        winInfo.IsAllLevelFinished = false;

        AY_GTA.TrackeventLevelEnd(1, mapSize,
                tryPressCount, 0);

        // Reports the fetched puzzle as passed by its text id, with no callback.
        AY_Puzzle.PassPuzzle(fetchedPuzzleID, null);

		_lastLevelWinInfo = winInfo;
        return winInfo;
    }

    /// <returns>
    /// 0 te today has unsolved
    /// 1 today level win
    /// 2 te today is the last one
    /// 3 not enough level, today has strange level
    /// 4 not effective day, today has strange level
	/// 5 not effective day, today level passed
    /// </returns>
    public int GetDailyLevelState()
    {
		// The checks run in a fixed order: an unreasonable daily level gives 3 before anything
		// else. An effective day gives 0 or 1 depending on whether the current daily level is
		// above the local reached mark. Otherwise the state is 4 if the current level is below
		// that mark, 2 if it is finished, and 5 if neither holds.
		int state = 0;
        if (!levelMgr.IsReasonableDailyLevel)
            state = 3;
        else if (levelMgr.IsEffectiveDailyLevel)
        {
            if (IsCurrentDailyLevelUnReached())
                state = 0;
            else
                state = 1;
        }
        else
        {
			state = 5;
            if (IsCurrentDailyLevelStrange())
                state = 4;
            else if(levelMgr.IsCurrentLevelFinished)
                state = 2;
        }
        return state;
    }
    #endregion

    #region load save

    #region LevelRecord
    /// <summary>
    /// Builds an all-zero record in the "q" layout. Three words give "q_0_0_0_0_0_0_0_0", nine
    /// fields: the tag, three hinted counts, three revealed flags, isHintSolved and isSolved. Every
    /// value is zero, so the order in which the loop appends them doesn't matter.
    /// </summary>
    string CreateNewRecordInfo(LevelInfo levelInfo)
    {
        // q, hinted of each word, revealed of each word, isHintSolved, isSolved
        string newRecordInfo = "q"; //q表示用的是新的方式 
        for (int i = 0; i < levelInfo.words.Length; i++)
            newRecordInfo += "_0_0";
        newRecordInfo += "_0_0";
        return newRecordInfo;
    }

    /// <summary>
    /// Hands hintedCount out one letter per word in round-robin turns and skips words that are
    /// already fully hinted. For word lengths 2 and 4 with 5 hints: the first pass gives [1,1], the
    /// second [2,2], and the third fills only word 1, giving [2,3]. The cap at the total letter
    /// count keeps the while loop from spinning forever.
    /// </summary>
    void RebuildHintedInfo(LevelRecord record, int hintedCount, LevelInfo levelInfo)
    {
        record.hinted = new int[levelInfo.words.Length];

        int wordsCount = 0;
		foreach (string word in levelInfo.words)
			wordsCount += word.Length;
		hintedCount = Mathf.Min(hintedCount, wordsCount);
        while (hintedCount > 0)
        {
            for (int i = 0; i < levelInfo.words.Length; i++)
            {
                if (hintedCount > 0)
                {
                    if (record.hinted[i] < levelInfo.words[i].Length)
                    {
                        record.hinted[i]++;
                        hintedCount--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the hinted counts from fields 1..n. It stops with false as soon as a count is longer
    /// than its word, which sends the caller to a rebuild, and the hinted array may then be partly
    /// filled.
    /// </summary>
    bool ParseHintedInfo(LevelRecord recordInfo, string[] splittedInfo, string[] words)
    {
        recordInfo.hinted = new int[words.Length];
        int valueParsed;
        for (int i = 0; i < recordInfo.hinted.Length; i++)
        {
            valueParsed = int.Parse(splittedInfo[1 + i]);
            if (valueParsed > words[i].Length)
            {
                return false;
            }
            recordInfo.hinted[i] = valueParsed;
        }
        return true;
    }

    /// <summary>
    /// Revealed flags sit right after the n hinted counts, at fields n+1..2n; only "1" counts as
    /// true.
    /// </summary>
    void ParseRevealedInfo(LevelRecord recordInfo, string[] splittedInfo, string[] words)
    {
        recordInfo.revealed = new bool[words.Length];
        for (int i = 0; i < recordInfo.revealed.Length; i++)
        {
            recordInfo.revealed[i] = splittedInfo[1 + words.Length + i] == "1";
        }
    }

    /// <summary>
    /// Each mode writes to its own store. A mode not listed here writes nothing.
    /// </summary>
    public void SaveLevelRecord(GameMode mode, string key, LevelRecord record)
    {
        if (mode == GameMode.Normal)
            AY_Data.SetString("hintrecorder", key, record.ToString());
        else if (mode == GameMode.Daily)
            AY_Data.SetString("dailyrecorder", key, record.ToString());
        else if (mode == GameMode.Fetched)
            AY_Data.SetString("create_puzzle_recorder", key, record.ToString());
    }

    public LevelRecord LoadLevelRecord(GameMode mode, string key, LevelInfo levelInfo)
    {
        LevelRecord record = new LevelRecord();
        string valueString = null;

        if (mode == GameMode.Normal)
            valueString = AY_Data.GetString("hintrecorder", key, "n");
        else if (mode == GameMode.Daily)
            valueString = AY_Data.GetString("dailyrecorder", key, "n");
        else if (mode == GameMode.Fetched)
            valueString = AY_Data.GetString("create_puzzle_recorder", key, "n");

		// "n" is the default that marks a missing record. A string that does not start with 'q' is
		// an older layout, and both cases are replaced by a fresh zero record for the current word
		// count.
		if (valueString == "n" || valueString[0] != 'q')
            valueString = CreateNewRecordInfo(levelInfo);

        record.valueString = valueString;
        bool needRebuild = false;

		//kInfo: The separator of word-record should be "_"
        string[] splittedInfo = valueString.Split(new char[] { '_' });
		// The "q" layout has 3 + 2n fields, so any other count means the record was saved for a
		// different word list.
		if ((splittedInfo.Length - 3) / 2 != levelInfo.words.Length)
        {
            needRebuild = true;
        }
        else
        {
            if (ParseHintedInfo(record, splittedInfo, levelInfo.words))
            {
                record.isSolved = (splittedInfo[splittedInfo.Length - 1] == "1");
                record.isHintSolved = (splittedInfo[splittedInfo.Length - 2] == "1");
                ParseRevealedInfo(record, splittedInfo, levelInfo.words);
            }
            else
                needRebuild = true;
        }
        // On a rebuild the trailing two flags are kept, and all words are shown as revealed if the
        // level was solved. The old hinted counts are summed over the old layout's own word count
        // and then spread again over the current words.
        if (needRebuild)
        {
            record.isSolved = (splittedInfo[splittedInfo.Length - 1] == "1");
            record.isHintSolved = (splittedInfo[splittedInfo.Length - 2] == "1");
            record.revealed = new bool[levelInfo.words.Length];
            if (record.isSolved)
            {
                for (int i = 0; i < record.revealed.Length; i++)
                {
                    record.revealed[i] = true;
                }
            }
            int hintedCount = 0;
			int length = (splittedInfo.Length - 3) / 2;
            for (int i = 0; i < length; i++)
            {
                hintedCount += int.Parse(splittedInfo[i + 1]);
            }
            RebuildHintedInfo(record, hintedCount, levelInfo);
        }
        return record;
    }
    #endregion

    /// <summary>
    /// Handles both layouts. For a "q" string it sums fields 1..n. For the older string it sums one
    /// digit per character over the first length / 2 - 1 characters: "112211n" gives "11", so 2
    /// hints, and isSolved is false because the last character is 'n'. A missing record gives 0 and
    /// false.
    /// </summary>
    public void HintGetLevelUsedCount(int mainLevel, int subLevel, out bool isSolved, out int hintCount)
    {
        int level = GameApp.levelMgr.ConvertToLevel(mainLevel, subLevel);
        hintCount = 0;
        isSolved = false;
        string valueString = AY_Data.GetString("hintrecorder", level.ToString(), "n");
        if (valueString != "n")
        {
            isSolved = valueString[valueString.Length - 1] == '1';
            hintCount = 0;
            // The first type, like 112211n
            if (valueString[0] != 'q')
            {
                string hintedInfo = valueString.Substring(0, valueString.Length / 2 - 1);
                for (int i = 0; i < hintedInfo.Length; i++)
                    hintCount += int.Parse(hintedInfo[i].ToString());
            }
            else
            {
                string[] splittedInfo = valueString.Split(new char[] { '_' });
                for (int i = 0; i < (splittedInfo.Length - 3) / 2; i++)
                    hintCount += int.Parse(splittedInfo[i + 1]);
            }
        }
    }
    #endregion
    #region CommonDataOpt
    /// <summary>
    /// The first two writes pass false for the flag that SetMeData forwards as saveNow; only the
    /// last write uses the default.
    /// </summary>
    void SaveRecoderToLocal()
    {
        AY_Data.SetInt("apprecorder", "Level", localRecoder.Level, false);
        AY_Data.SetInt("apprecorder", "DailyTopReachedLevel", localRecoder.DailyTopReachedLevel, false);
        AY_Data.SetInt("apprecorder", "DailyTopFinishedLevel", localRecoder.DailyTopFinishedLevel);
    }

    /// <summary>
    /// The first run, marked by the eventrecorder FirstRun flag, seeds apprecorder with level 1 and
    /// the level manager's initial daily marks, and then the local copy is read from there.
    /// </summary>
    public void GetLocalRecoder()
    {
        if (!AY_Data.GetBool("eventrecorder", "FirstRun"))
        {
            AY_Data.SetBool("eventrecorder", "FirstRun", true);
            AY_Data.SetInt("apprecorder", "Level", 1);
            AY_Data.SetInt("apprecorder", "DailyTopReachedLevel", levelMgr.InitTopReachedLevel);
            AY_Data.SetInt("apprecorder", "DailyTopFinishedLevel", levelMgr.InitTopFinishedLevel);
        }

        localRecoder.Level = AY_Data.GetInt("apprecorder", "Level", 1);
        localRecoder.DailyTopReachedLevel = AY_Data.GetInt("apprecorder", "DailyTopReachedLevel", levelMgr.InitTopReachedLevel);
        localRecoder.DailyTopFinishedLevel = AY_Data.GetInt("apprecorder", "DailyTopFinishedLevel", levelMgr.InitTopFinishedLevel);
    }

    /// <summary>
    /// When the version before the update is below process_fix_ver, the stored Level goes up by one
    /// and the local copy is reloaded. The check has no mark of its own here, so it repeats on each
    /// call while that version comparison holds.
    /// </summary>
    public void TryFixProcess()
    {
        int processFixVer = AY_Data.GetInt("gameparams", "process_fix_ver", ParamsUtils.GetDefault<int>("process_fix_ver"));
        if (AY_RalbeVex.GetVersionBeforeUpdate() < processFixVer)
        {
            AY_Data.SetInt("apprecorder", "Level", AY_Data.GetInt("apprecorder", "Level", 0) + 1);
            GetLocalRecoder();
        }
    }

    /// <summary>
    /// Posts only Level, stored one lower (local 5 is sent as 4), and nothing is sent when there is
    /// no user id. The daily fields are never posted.
    /// </summary>
    void PostRecoderToRemote()
    {
		string fbId = AY_Facebook.GetUserId();
		if (AY_Facebook.GetUserId() != null)
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			values.Add("Level", remoteRecoder.Level - 1);
			AY_Api.SetLargeFBData(fbId, values, "levelend", string.Empty);
		}
    }

    /// <summary>
    /// Reads the remote Level and adds one back, so a stored 4 becomes 5. An empty reply resets the
    /// remote copy to 1 and reports false; a failed connection reports false without changing it.
    /// </summary>
    public void GetRemoteRecoder(System.Action<bool> callback = null)
    {
        AY_Facebook.CheckConnect((success) =>
        {
            if (success)
            {
                AY_Api.GetFBData(new List<string> { AY_Facebook.me.fbId }, new List<string> { "Level" },
                    (string JsnString) =>
                    {
                        if (string.IsNullOrEmpty(JsnString))
                        {
							remoteRecoder.Level = 1;
                            if (callback != null)
                                callback(false);
                        }
                        else
                        {
							JSONNode jsn = JSONNode.Parse(JsnString);
							remoteRecoder.Level = jsn["response"][AY_Facebook.me.fbId]["Level"].AsInt + 1;
                            if (callback != null)
                                callback(true);
                        }
                    }
                );
            }
			else
			{
				if (callback != null)
					callback(false);
			}
        }
        );
    }

    /// <summary>
    /// With requireRemote, the local copy loads only after the remote attempt ends, whether or not
    /// it worked. Without it, callback is never called.
    /// </summary>
    public void InitData(bool requireRemote = false, System.Action<bool> callback = null)
    {
        if (requireRemote)
        {
            GetRemoteRecoder((success) =>
            {
                GetLocalRecoder();
				if (callback != null)
				{
					callback(success);
				}
            });
        }
        else
        {
            GetLocalRecoder();
        }
    }

    #region 通用数据存储接口
    /// <summary>
    /// 本地存储格式
    /// </summary>
    public class DataEntity
    {
        public string value;
        public DataEntity(string value = null)
        {
            this.value = value;
        }

        /// <summary>
        /// Accepts "1" or any casing of "true"; null or any other text gives false.
        /// </summary>
        public static bool ToBool(object data)
        {
            bool result = false;
            if (data != null)
            {
                if (data.ToString() == "1" || ((string)data).ToLower() == "true")
                    result = true;
            }
            return result;
        }
        /// <summary>
        /// Null or text that fails to parse gives 0, the value TryParse leaves behind.
        /// </summary>
        public static int ToInt(object data)
        {
            int result = 0;
            if (data != null)
            {
                int.TryParse((string)data, out result);
            }
            return result;
        }
        public static float ToFloat(object data)
        {
            float result = 0;
            if (data != null)
            {
                float.TryParse((string)data, out result);
            }
            return result;
        }
        public static string ToString(object data)
        {
            string result = null;
            if (data != null)
            {
                result = (string)data;
            }
            return result;
        }
        public int AsInt { get { return ToInt(value); } }
        public bool AsBool { get { return ToBool(value); } }
        public string AsString { get { return ToString(value); } }
        public float AsFloat { get { return ToFloat(value); } }
    }

    /// <summary>
    /// Holds values written to the remote store by GetMeRemoteData, by key; within this class
    /// nothing reads it.
    /// </summary>
    private Dictionary<string, DataEntity> remoteCache = new Dictionary<string, DataEntity>();
    void UpdateRemoteCache(string key, string value)
    {
        if (remoteCache.ContainsKey(key))
        {
            remoteCache[key].value = value;
        }
        else
        {
            remoteCache.Add(key, new DataEntity(value));
        }
    }

    /// <summary>
    /// Only bool, int, float and string are stored; any other T is ignored without error.
    /// </summary>
    public void SetMeData<T>(string category, string key, T value, bool saveNow = true)
    {
        if (typeof(T) == typeof(bool))
        {
            AY_Data.SetBool(category, key, (bool)(object)value, saveNow);
        }
        else if (typeof(T) == typeof(int))
        {
            AY_Data.SetInt(category, key, (int)(object)value, saveNow);
        }
        else if (typeof(T) == typeof(float))
        {
            AY_Data.SetFloat(category, key, (float)(object)value, saveNow);
        }
        else if (typeof(T) == typeof(string))
        {
            AY_Data.SetString(category, key, (string)(object)value, saveNow);
        }
    }

    /// <summary>
    /// Any type other than the four handled ones returns default(T) without touching storage.
    /// </summary>
    public T GetMeData<T>(string category, string key, T defaultValue)
    {
        if (typeof(T) == typeof(bool))
        {
            return (T)(object)AY_Data.GetBool(category, key, (bool)(object)defaultValue);
        }
        else if (typeof(T) == typeof(int))
        {
            return (T)(object)AY_Data.GetInt(category, key, (int)(object)defaultValue);
        }
        else if (typeof(T) == typeof(float))
        {
            return (T)(object)AY_Data.GetFloat(category, key, (float)(object)defaultValue);
        }
        else if (typeof(T) == typeof(string))
        {
            return (T)(object)AY_Data.GetString(category, key, (string)(object)defaultValue);
        }
        return default(T);
    }

    public void GetMeRemoteData<T>(string category, string key, T defaultValue, System.Action<bool, T> callback)
    {
        // Remote values are stored under "category_key" in the same per-user store as Level.
        string remoteKey = category + "_" + key;
        AY_Api.GetFBData(new List<string> { AY_Facebook.me.fbId }, 
            new List<string> { remoteKey },
            (string JsnString) =>
            {
                // Only a null reply counts as failure. An empty response object means the value
                // was never stored, so the default is written both remotely and to the cache and
                // returned with success true. Bools are written as "1" or "0", which ToBool reads
                // back.
                if (JsnString == null)
                {
                    if (callback != null)
                        callback(false, default(T));
                }
                else
                {
					JSONNode jsn = JSONNode.Parse(JsnString);
					T result = default(T);
					if (jsn["response"].Count == 0)
					{
						string stringValue = string.Empty;
						if (typeof(T) == typeof(bool))
						{
							stringValue = (bool)(object)defaultValue ? "1" : "0";
						}
						else
						{
							stringValue = defaultValue.ToString();
						}

                        UpdateRemoteCache(remoteKey, stringValue);
                        AY_Api.SetFBData(AY_Facebook.me.fbId, new Dictionary<string, string>(){{remoteKey, stringValue}}, "levelend", string.Empty);
						result = defaultValue;
					}
					else
					{
						string entityValue = (string)jsn["response"][AY_Facebook.me.fbId][remoteKey];
						if (typeof(T) == typeof(bool))
						{
							result = (T)(object)DataEntity.ToBool(entityValue);
						}
						else if (typeof(T) == typeof(int))
						{
							result = (T)(object)DataEntity.ToInt(entityValue);
						}
						else if (typeof(T) == typeof(float))
						{
							result = (T)(object)DataEntity.ToFloat(entityValue);
						}
						else if (typeof(T) == typeof(string))
						{
							result = (T)(object)entityValue;
						}
					}
					
					if (callback != null)
					{
						callback(true, result);
					}
                }
            }
            );
    }

    /// <summary>
    /// One-shot action: it runs only while the eventrecorder flag for eventName is unset, and the
    /// flag is set right after the action runs.
    /// </summary>
    public void ConditionEvent(string eventName, System.Action conditionEvent)
    {
        bool happened = GetMeData("eventrecorder", eventName, false);
        if (!happened)
        {
            conditionEvent();
            SetMeData("eventrecorder", eventName, true);
        }
    }

    /// <summary>
    /// The event is marked done only when conditionEvent returns true, so a false result lets it
    /// run again on the next call.
    /// </summary>
    public void ConditionEvent(string eventName, System.Func<bool> conditionEvent, int isBoolcallback)
    {
        bool happened = GetMeData("eventrecorder", eventName, false);
        if (!happened)
        {
            if (conditionEvent())
                SetMeData("eventrecorder", eventName, true);
        }
    }
    #endregion
    #endregion
    #endregion
}
