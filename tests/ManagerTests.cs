using System.Linq;
using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine;
using Xunit;

// The game's managers and the outside services' stand-ins, through GameApp as it boots.
public class ManagerTests
{
    static Player player { get { return GameApp.player; } }

    /// <summary>
    /// Selects the pack and sub-level that the flat level number maps to and wins it with 3 through
    /// HandleNormalLevelUp, so the reward and progress rules run as they do after real play.
    /// </summary>
    static void PlayNormal(int level)
    {
        int pack, sub;
        GameApp.levelMgr.ConvertToPackAndSubLevel(level, out pack, out sub);
        player.SelectedMainLevel = pack;
        player.SelectedSubLevel = sub;
        player.HandleNormalLevelUp(3);
    }

    [Fact]
    public void FreshStartGivesLevelOneAndTheInitialHints()
    {
        TestWorld.Boot();
        Assert.Equal(1, player.TopLevel);
        Assert.Equal(ParamsUtils.GetDefault<int>("init_hint"), HintMgr.count);
        Assert.True(AY_Data.GetBool("eventrecorder", "FirstRun"));
        Assert.False(GameApp.NewVersionFirstRun);
    }

    [Fact]
    public void LevelsConvertAcrossPacksAndPastTheLastLevel()
    {
        TestWorld.Boot();
        LevelMgr levels = GameApp.levelMgr;
        Assert.Equal(3, levels.packCount);
        Assert.Equal(12, levels.levelCount);
        // Packs hold four levels here: level 4 is the last of pack 1 and level 5 the first of pack
        // 2.
        Assert.Equal(new[] { 1, 4 }, new[] { levels.ConvertToPack(4), levels.ConvertToSubLevel(4) });
        Assert.Equal(new[] { 2, 1 }, new[] { levels.ConvertToPack(5), levels.ConvertToSubLevel(5) });
        Assert.Equal(5, levels.ConvertToLevel(2, 1));
        int pack, sub;
        // Past the last level, 13 stays in pack 3 and counts on to sub-level 5 rather than
        // wrapping.
        levels.ConvertToPackAndSubLevel(13, out pack, out sub);
        Assert.Equal(new[] { 3, 5 }, new[] { pack, sub });
        Assert.True(levels.IsLastLevelOfPack(4));
        Assert.False(levels.IsLastLevelOfPack(5));
        Assert.Equal("Colors and Food", levels.GetMainLevelTitle(2));

        // A level's score counts the letters on the boards up to it: "GHOI", then "TACGD-O--".
        int from, to, past, last;
        // Level 1's four letters end at 4, and level 2 adds the six non-'-' cells of its board,
        // reaching 4 + 6 = 10.
        levels.ScoreGetByLevel(1, 2, out from, out to);
        Assert.Equal(new[] { 4, 10 }, new[] { from, to });
        levels.ScoreGetByLevel(13, out past);
        levels.ScoreGetByLevel(12, out last);
        Assert.Equal(last, past);
    }

    [Fact]
    public void EveryShippedLevelIsSolvableAsPlayed()
    {
        TestWorld.Boot();
        LevelMgr levels = GameApp.levelMgr;
        System.Collections.Generic.List<LevelInfo> all = levels.packs.SelectMany(p => p.levels).ToList();
        for (int d = 1; d <= 5; d++)
        {
            all.Add(levels.GetDailyLevel(d));
        }
        foreach (LevelInfo level in all)
        {
            int n = level.mapSize;
            char[,] map = new char[n, n];
            // The queue fills the grid row by row, index i going to row i / n and column i % n;
            // daily levels 1 to 5 are checked as well.
            for (int i = 0; i < n * n; i++)
            {
                map[i / n, i % n] = level.queue[i];
            }
            System.Collections.Generic.List<System.Collections.Generic.List<CharVector2>> result = null;
            Assert.True(LevelFactory.GetSimpleLevelSolutionEntrance(ref result, level.words, map, n, level.arrayType), level.queue);
        }
    }

    [Fact]
    public void DailyStateFollowsReachAndWinAndRewardsOnce()
    {
        TestWorld.Boot();
        int today = GameApp.levelMgr.CurrentDailyLevel;
        Assert.Equal(0, player.GetDailyLevelState());
        Assert.Equal(today, GameApp.levelMgr.GetDailyLevel(today).id);

        // The state goes from 0 to 1 when the day's level is saved as reached and to 2 when it is
        // won; a second win gives no second hint.
        player.SaveDailyTopReachedLevel();
        Assert.Equal(1, player.GetDailyLevelState());

        int hints = HintMgr.count;
        player.HandleDailyLevelWin(today, 3, 4);
        Assert.Equal(hints + 1, HintMgr.count);
        Assert.Equal(2, player.GetDailyLevelState());
        player.HandleDailyLevelWin(today, 3, 4);
        Assert.Equal(hints + 1, HintMgr.count);
    }

    [Fact]
    public void PackRewardComesOnlyAtTheBordersItsPeriodNames()
    {
        TestWorld.Boot();
        AY_Data.SetString("appparams", "levelup_reward_per", "1-2");
        int hints = HintMgr.count;

        // With levelup_reward_per set to 1-2, finishing pack 1 at level 4 pays 3 hints, while
        // finishing pack 2 at level 8 pays none.
        PlayNormal(3);
        Assert.False(player.lastLevelWinInfo.HasMainLevelReward);
        PlayNormal(4);
        Assert.True(player.lastLevelWinInfo.HasMainLevelReward);
        Assert.Equal(hints + 3, HintMgr.count);
        PlayNormal(8);
        Assert.True(player.lastLevelWinInfo.IsMainLevelFinished);
        Assert.False(player.lastLevelWinInfo.HasMainLevelReward);
        Assert.Equal(9, player.TopLevel);

        // The reward message is on screen only after engine time passes.
        Engine.Run(0.5f);
        Assert.Equal("You got 3 hints!", TestWorld.Find("Message").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void LevelRecordsReloadAndRebuildWhenTheWordsChange()
    {
        TestWorld.Boot();
        LevelInfo two = new LevelInfo("{\"q\":\"CATDOG---\",\"ws\":[\"CAT\",\"DOG\"]}");
        LevelRecord record = player.LoadLevelRecord(GameMode.Normal, "1", two);
        record.hinted[0] = 1;
        record.hinted[1] = 2;
        record.revealed[1] = true;
        player.SaveLevelRecord(GameMode.Normal, "1", record);

        LevelRecord again = player.LoadLevelRecord(GameMode.Normal, "1", two);
        Assert.Equal(new[] { 1, 2 }, again.hinted);
        Assert.Equal(new[] { false, true }, again.revealed);

        // A record saved for two words comes back as saved, but loading it against three words
        // rebuilds it with hinted 1 and revealed false for each word.
        LevelInfo three = new LevelInfo("{\"q\":\"CATDOGPIG\",\"ws\":[\"CAT\",\"DOG\",\"PIG\"]}");
        LevelRecord rebuilt = player.LoadLevelRecord(GameMode.Normal, "1", three);
        Assert.Equal(new[] { 1, 1, 1 }, rebuilt.hinted);
        Assert.Equal(new[] { false, false, false }, rebuilt.revealed);
    }

    [Fact]
    public void PurchaseAnswersUnpaidUnlessATestSetItToSucceed()
    {
        TestWorld.Boot();
        int hints = HintMgr.count;
        int feedback = -1, got = -1;
        HintMgr.onBuyResult.AddListener((f, count, id) => { feedback = f; got = count; });

        // With no test switch set, the purchase answers feedback 1 with no hints;
        // SucceedNextPurchase makes the retry answer 0 and add its count.
        HintMgr.BuyHint("hint_1");
        Assert.Equal(new[] { 1, 0 }, new[] { feedback, got });
        Assert.Equal(hints, HintMgr.count);

        AY_IAPMgr.SucceedNextPurchase();
        HintMgr.TryBuyAgain("hint_1");
        Assert.Equal(0, feedback);
        Assert.Equal(hints + got, HintMgr.count);
        Assert.True(got > 0);
        // onBuyResult is static, so the listener is removed to keep it from running in later
        // tests.
        HintMgr.onBuyResult.RemoveAllListeners();
    }

    [Fact]
    public void CheatsMoveTheLevelAndToggleTestFlags()
    {
        TestWorld.Boot();
        Assert.True(GameCheat.ExecuteCheatCode("gotolevel7", false));
        Assert.Equal(7, player.TopLevel);
        Assert.True(GameCheat.ExecuteCheatCode("onekey_test", true));
        Assert.True(player._onekey_test);
        Assert.False(GameCheat.ExecuteCheatCode("nosuchcode", true));
        // The unknown-code message is on screen after one frame.
        Engine.Tick(Engine.FrameTime);
        Assert.Equal("Unknown code nosuchcode", TestWorld.Find("Message").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void RedeemCodeRestoresALevelOnce()
    {
        TestWorld.Boot();
        int result = -1;
        AY_Redeem.FetchRedeem("level5", r => result = r);
        Assert.Equal(0, result);
        Assert.Equal(5, player.TopLevel);
        // The used code again, in upper case, and an unknown code both answer 1; with no network
        // the answer is 2.
        AY_Redeem.FetchRedeem("LEVEL5", r => result = r);
        Assert.Equal(1, result);
        AY_Redeem.FetchRedeem("NOSUCHCODE", r => result = r);
        Assert.Equal(1, result);
        Application.internetReachability = NetworkReachability.NotReachable;
        AY_Redeem.FetchRedeem("WORDFUL10", r => result = r);
        Assert.Equal(2, result);
    }

    [Fact]
    public void PendingInviteRunsAfterAConnectAndAFailedConnectSaysSo()
    {
        TestWorld.Boot();
        AY_ViewManager manager = AY_ViewManager.main;
        FBHelper.ShowInviteDlg();
        Assert.NotNull(manager.GetDialog("FBDialog"));

        // The failed connect opens the failure dialog without the invite, and its try-again button
        // connects and then opens the pending invite.
        AY_Facebook.FailNextConnect();
        Engine.Tap(TestWorld.Find("BtnConnectFB"));
        Assert.NotNull(manager.GetDialog("FBFailedDialog"));
        Assert.Null(manager.GetDialog("InviteDialog"));

        Engine.Tap(TestWorld.Find("BtnFBTryAgain"));
        Assert.True(AY_Facebook.IsConnected());
        Assert.NotNull(manager.GetDialog("InviteDialog"));
        // Once the invite dialog fills, there is one active U_InvitePrefab per invitable friend
        // across all root objects.
        Engine.Run(0.5f);
        Assert.Equal(AY_Facebook.fbInvitableFriends.Count, Engine.Roots.Sum(r => r.GetComponentsInChildren<U_InvitePrefab>(false).Length));
    }

    [Fact]
    public void QuestionnaireAndSharesRewardOnce()
    {
        TestWorld.Boot();
        int hints = HintMgr.count;
        // Completing the questionnaire twice pays its reward once, and the questionnaire is then
        // no longer required.
        RateHelper.HandleQuestionnaireCmpl();
        RateHelper.HandleQuestionnaireCmpl();
        int reward = ParamsUtils.GetDefault<int>("qu_reward");
        Assert.Equal(hints + reward, HintMgr.count);
        Assert.False(RateHelper.RequireShowQuestionnaire(0));

        // Each share platform rewards once: a second Twitter share gets nothing, while Facebook,
        // after a connect, still rewards.
        bool rewarded = false;
        ShareHelper.Share(ShareHelper.Platform.Twitter, true, (ok, gotReward) => rewarded = gotReward);
        Assert.True(rewarded);
        ShareHelper.Share(ShareHelper.Platform.Twitter, true, (ok, gotReward) => rewarded = gotReward);
        Assert.False(rewarded);
        AY_Facebook.Connect(ok => { });
        ShareHelper.Share(ShareHelper.Platform.Facebook, true, (ok, gotReward) => rewarded = gotReward);
        Assert.True(rewarded);
    }

    [Fact]
    public void NotificationsDropTodayWhenTheDailyIsFinished()
    {
        TestWorld.Boot();
        int today = GameApp.levelMgr.CurrentDailyLevel;
        AY_Notification.RegisterLocal();
        NotificationMgr.Init();
        // Seven notifications start at today's daily level; winning it drops today's, leaving six
        // from the next day on.
        Assert.Equal(today, AY_Notification.GetNotifications().Min(n => n.dailyLevel));
        Assert.Equal(7, AY_Notification.GetNotifications().Count);

        player.HandleDailyLevelWin(today, 3, 4);
        Assert.Equal(today + 1, AY_Notification.GetNotifications().Min(n => n.dailyLevel));
        Assert.Equal(6, AY_Notification.GetNotifications().Count);
    }
}
