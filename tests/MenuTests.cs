/*
 * Plays the menus end to end by sending text commands to UnityPlayer.Execute, then checking the
 * printed view tree, the view manager's top view, Player and GameApp state and the engine log.
 * Each test first boots over a new data folder through TestWorld, and the assembly setting runs
 * tests one at a time because Engine and GameApp are static. Top and Screen read the view manager,
 * TextOf reads a label by object name, and NoErrors scans the whole log at the end of a test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menus, played through the player stand-in's commands as a user types them.
public class MenuTests
{
    /// <summary>
    /// Read through GameApp on each access, because a boot can replace GameApp.player; a cached
    /// reference could point at an earlier test's player.
    /// </summary>
    static Player player { get { return GameApp.player; } }

    // Runs the commands; returns what the last one printed.
    static string Do(params string[] commands)
    {
        // Starts empty, so Do with no commands returns an empty string; each pass overwrites it,
        // so earlier commands count only through their effects.
        string output = string.Empty;
        foreach (string command in commands)
        {
            output = UnityPlayer.Execute(command);
        }
        return output;
    }

    static string Top
    {
        // The view on top, a dialog when one is open, which lets a test tell a dialog from the
        // screen beneath it.
        get { return AY_ViewManager.main.GetCurrScreenOrDialog().viewName; }
    }

    // The current screen, under any dialog (PlayGroundScreen may open SizeMentionDialog).
    static string Screen
    {
        // Takes the newest screen to be the last child under Screens; with no child there,
        // GetChild(-1) throws.
        get { Transform screens = AY_ViewManager.main.transform.Find("Screens"); return screens.GetChild(screens.childCount - 1).name; }
    }

    static string TextOf(string name)
    {
        // TestWorld.Find throws with the name when no active object has it, so a missing label
        // fails with that message rather than a null dereference.
        return TestWorld.Find(name).GetComponent<Text>().text;
    }

    static void NoErrors()
    {
        // Checks every line in Engine.LogLines, so an error logged by any earlier step fails the
        // test too.
        Assert.DoesNotContain(Engine.LogLines, l => l.StartsWith("[Error]"));
    }

    [Fact]
    public void PlayerStartedWithCommandsReachesHomeScreenAndPrintsIt()
    {
        TestWorld.NewDataFolder();
        // The real console and log hook are kept so the finally block can restore them even if
        // Main throws; later tests would otherwise read from a consumed reader.
        TextReader stdin = Console.In;
        TextWriter stdout = Console.Out;
        StringWriter output = new StringWriter();
        // show prints the home screen, tap BtnPlay opens the pack screen, and quit ends Main, so
        // the tap BtnBack after it never runs and PackScreen stays on top.
        Console.SetIn(new StringReader("show\ntap BtnPlay\nquit\ntap BtnBack\n"));
        Console.SetOut(output);
        Action<string> log = Engine.Log;
        // Engine log lines go to the same writer as console output, so a single string holds both.
        Engine.Log = output.WriteLine;
        try
        {
            UnityPlayer.Main();
        }
        finally
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
            Engine.Log = log;
        }
        // The printed tree indents two spaces per level and ends each line in \n.
        Assert.Contains("HomeScreen (screen)\n  BtnPlay [button]\n", output.ToString());
        Assert.Contains("  BtnMoreHints [button]\n    Count \"5\"\n", output.ToString());
        Assert.Contains("PackScreen (screen)\n  Pack1 [image]\n", output.ToString());
        Assert.Equal("PackScreen", Top);
        NoErrors();
    }

    [Fact]
    public void PackAndOpenLevelPlayThatLevel()
    {
        TestWorld.BootPlayer();
        // The cheat runs before the pack screen opens, so the packs print with the progress it
        // gives.
        GameCheat.ExecuteCheatCode("gotolevel6", false);
        string packs = Do("tap BtnPlay");
        Assert.Contains("Pack1 [image]\n    Icon [image]\n    Caption \"First Steps\"\n    Desc \"DONE\"", packs);
        Assert.Contains("Caption \"Colors and Food\"\n    Desc \"4 LEVELS\"\n    Progress \"1/4\"", packs);
        Assert.Contains("Caption \"Wide World\"\n    Desc \"LOCKED\"", packs);

        // A locked pack opens no level list, so no Level1 object exists.
        Do("tap Pack3");
        Assert.Null(Engine.Find("Level1"));
        // Do returns only the print of tap Level3; a locked level leaves the pack screen on top.
        Assert.Contains("Caption \"LEVEL 3\"\n      Desc \"LOCKED\"", Do("tap Pack2", "tap Level3"));
        Assert.Equal("PackScreen", Top);

        Do("tap Level2");
        Assert.Equal("PlayGroundScreen", Screen);
        // Compared as one array, so a failure shows pack and level together.
        Assert.Equal(new[] { 2, 2 }, new[] { player.SelectedMainLevel, player.SelectedSubLevel });
        Assert.Equal(GameMode.Normal, GameApp.Mode);
        NoErrors();
    }

    [Fact]
    public void DailyButtonPlaysTodaysPuzzleUntilItIsDone()
    {
        TestWorld.BootPlayer();
        Do("tap BtnDaily");
        Assert.Equal("PlayGroundScreen", Screen);
        Assert.Equal(GameMode.Daily, GameApp.Mode);

        // The day's daily is recorded as won directly instead of played; tapping BtnDaily from
        // home afterwards then opens DailyFailedDialog instead of a game.
        player.HandleDailyLevelWin(GameApp.levelMgr.CurrentDailyLevel, 3, 1);
        AY_ViewManager.main.GotoScreen("HomeScreen", AY_EffectType.None);
        Do("tap BtnDaily");
        Assert.Equal("DailyFailedDialog", Top);
        NoErrors();
    }

    [Fact]
    public void NewVersionDialogShowsOnceAfterAnUpdateAndGoesToTheDaily()
    {
        TestWorld.BootPlayer();
        // Overwriting the stored last_version before the reboot makes the reboot show
        // NewVersionDialog.
        AY_Data.SetInt("ralbevex", "last_version", 0);
        UnityPlayer.Boot();
        Assert.Equal("NewVersionDialog", Top);
        Do("tap BtnGo");
        Assert.Equal("PlayGroundScreen", Screen);
        Assert.Equal(GameMode.Daily, GameApp.Mode);

        AY_ViewManager.main.GotoScreen("HomeScreen", AY_EffectType.None);
        // A second of frames gives any dialog queued on entering HomeScreen time to appear, so Top
        // shows the dialog is not shown again.
        Engine.Run(1f);
        Assert.Equal("HomeScreen", Top);
        NoErrors();
    }

    [Fact]
    public void FetchPuzzleDialogRefusesEmptyShortUnknownIdsAndAnOfflineDevice()
    {
        TestWorld.BootPlayer();
        // The first tap opens FetchPuzzleDialog from home, the wait lets it appear, and the second
        // tap is the dialog's own button; with an empty field no FailedBar appears.
        Do("tap BtnFetchPuzzle", "wait 1", "tap BtnFetchPuzzle");
        Assert.Null(Engine.Find("FailedBar"));

        Do("type PuzzleID a-b", "tap BtnFetchPuzzle");
        Assert.Equal(AY_Localization.GetText("FindPuzzle4"), TextOf("FailedBar"));

        // The stored id comes back upper-cased, ZZZZ9 from zzzz9, and an unknown id gets the same
        // message as the malformed one before it.
        Do("tap PuzzleID", "type PuzzleID zzzz9", "tap BtnFetchPuzzle");
        Assert.Equal("ZZZZ9", player.fetchedPuzzleID);
        Assert.Equal(AY_Localization.GetText("FindPuzzle4"), TextOf("FailedBar"));

        // With the network off, the refusal names the network instead, and the dialog stays open.
        Do("net off", "tap BtnFetchPuzzle");
        Assert.Equal(AY_Localization.GetText("NetUnreachable"), TextOf("FailedBar"));
        Assert.Equal("FetchPuzzleDialog", Top);
        NoErrors();
    }

    [Fact]
    public void CreatedPuzzleIsFetchedAndPlayed()
    {
        TestWorld.BootPlayer();
        Do("tap BtnCreatePuzzle", "tap BtnCreate");
        Assert.Equal(AY_Localization.GetText("CreatePuzzleEmpty"), TextOf("Result"));
        // A word of one letter is refused with a message that opens with that word quoted in
        // capitals.
        Do("type Words cat a dog", "tap BtnCreate");
        Assert.StartsWith("\"A\":", TextOf("Result"));

        Do("type Words Cat, dog bird", "tap BtnCreate");
        // The id is cut from the result by the pattern id is (\w+); with no match the group is
        // empty and the next check fails.
        string id = Regex.Match(TextOf("Result"), "id is (\\w+)").Groups[1].Value;
        Assert.NotEqual(string.Empty, id);

        // Back to home, then the fetch dialog as a user would use it; the last wait lets the fetch
        // finish and the play ground open.
        Do("tap BtnBack", "tap BtnFetchPuzzle", "wait 1", "type PuzzleID " + id, "tap BtnFetchPuzzle", "wait 1");
        Assert.Equal("PlayGroundScreen", Screen);
        Assert.Equal(GameMode.Fetched, GameApp.Mode);
        // Sorted so the check doesn't rest on the stored word order; Clone keeps the sort from
        // reordering the puzzle's own array.
        string[] words = (string[])player.fetchedPuzzle.words.Clone();
        Array.Sort(words);
        Assert.Equal(new[] { "BIRD", "CAT", "DOG" }, words);
        Assert.Equal(4, player.fetchedPuzzle.mapSize);
        NoErrors();
    }

    [Fact]
    public void SettingDialogKeepsTheSoundAndShowsTheCheatButtonAfterThirtyQuickTaps()
    {
        TestWorld.BootPlayer();
        Do("tap BtnSetting");
        // The print of the toggle tap shows its new state; the reboot after it shows the mute
        // survives a restart.
        Assert.Contains("SoundToggle off\n    Label \"SOUND OFF\"", Do("tap SoundToggle"));
        Assert.True(AY_AudioMgr.soundMute);
        UnityPlayer.Boot();
        Assert.Contains("SoundToggle off", Do("tap BtnSetting"));

        // Engine.Tap runs no frames between taps, so the thirty come as one burst and reveal
        // BtnCheatDialog.
        for (int i = 0; i < 30; i++)
        {
            Engine.Tap(TestWorld.Find("BtnCheat"));
        }
        Assert.Contains("BtnCheatDialog [button]", Do("show"));
        Do("tap BtnCheatDialog", "type CheatInput gotolevel7", "tap BtnDoCheat");
        Assert.Equal(7, player.TopLevel);
        NoErrors();
    }

    [Fact]
    public void RedeemDialogWithAKnownCodeRestoresTheLevel()
    {
        TestWorld.BootPlayer();
        Do("tap BtnSetting", "tap BtnRedeem", "type CodeInput wordful10");
        // The field upper-cases the code as it is typed, before any button is tapped.
        Assert.Equal("WORDFUL10", TestWorld.Find("CodeInput").GetComponent<InputField>().text);
        Do("tap BtnExcuteRedeem");
        Assert.Equal(10, player.TopLevel);
        NoErrors();
    }

    [Fact]
    public void LeaderBoardRanksTheFriendsByTheirLevelOnTheServer()
    {
        TestWorld.BootPlayer();
        // A level is stored on the server for one friend id before connecting, so that friend
        // ranks by it.
        AY_Api.SetFBData("100004", new Dictionary<string, string> { { "Level", "40" } }, "levelend", "");
        Do("tap BtnLeaderBoard");
        Assert.Equal("FBDialog", Top);
        string board = Do("tap BtnConnectFB");
        Assert.Equal("LeaderBoardDialog", Top);
        // Order comes from positions in the printed board: 0 < first rules out a missing first
        // name, and each later name must come after the one above it, with the player's own You
        // row last.
        int lucia = board.IndexOf("Lucia Ferreira"), tom = board.IndexOf("Tom Okafor"), maya = board.IndexOf("Maya Lindqvist"), me = board.IndexOf("\"You\"");
        Assert.True(0 < lucia && lucia < tom && tom < maya && maya < me, board);
        // The top row carries rank 1 and a Cup image.
        Assert.Contains("  Rank \"1\"\n  Cup [image]\n  Pic [image]\n  Name \"Lucia Ferreira\"", board);
        NoErrors();
    }

    [Fact]
    public void NotificationRequestRegistersAndGivesItsHintsOnce()
    {
        TestWorld.BootPlayer();
        // At the first level, the trip to the packs and back shows no request.
        Do("tap BtnPlay", "tap BtnBack");
        Assert.Equal("HomeScreen", Top);

        GameCheat.ExecuteCheatCode("gotolevel2", false);
        Do("tap BtnPlay", "tap BtnBack");
        Assert.Equal("NotificationRequestDialog", Top);
        int hints = HintMgr.count;
        // The wait lets registration and the gift finish; the gift is read from the ParamsUtils
        // default rather than written into the test.
        Do("tap BtnEnter", "wait 1");
        Assert.True(AY_Notification.IsRegisteredLocal());
        Assert.Equal(hints + ParamsUtils.GetDefault<int>("nt_gift_hint"), HintMgr.count);

        // A third trip shows no dialog and adds no hints, so the gift is paid once.
        Do("tap BtnPlay", "tap BtnBack");
        Assert.Equal("HomeScreen", Top);
        Assert.Equal(hints + ParamsUtils.GetDefault<int>("nt_gift_hint"), HintMgr.count);
        NoErrors();
    }

    [Fact]
    public void HelpDialogOpensHowToPlayAndStackDialogs()
    {
        TestWorld.BootPlayer();
        // Stacked dialogs print newest first, from the top down.
        Assert.Contains("HowToPlayDialog (dialog)\n  Page1 [image]\n  Page2 [image]\n  Page3 [image]\nHelpDialog (dialog)", Do("tap BtnHelp", "tap BtnHTPHelp"));
        // back closes only the top dialog.
        Do("back");
        Assert.Equal("HelpDialog", Top);
        Do("tap BtnStack");
        Assert.Equal("StackDialog", Top);
        NoErrors();
    }

    [Fact]
    public void HelpPagesCentreThePageASwipeEndsOn()
    {
        TestWorld.BootPlayer();
        Do("tap BtnHelp", "tap BtnStack");
        P_ScrollCenterOnItem pages = TestWorld.Find("Pages").GetComponent<P_ScrollCenterOnItem>();
        // Swiping from the first page to the third centres the third: the container's x becomes
        // minus that page's x.
        Do("swipe Page1 Page3");
        Assert.Equal(2, pages.GetCurrIndex());
        Assert.Equal(-TestWorld.Find("Page3").transform.localPosition.x, pages.transform.localPosition.x);
        // A tap is no swipe and leaves the index where it was.
        Do("tap Page3");
        Assert.Equal(2, pages.GetCurrIndex());
        Do("swipe Page3 Page2");
        Assert.Equal(1, pages.GetCurrIndex());
        Assert.Equal(-TestWorld.Find("Page2").transform.localPosition.x, pages.transform.localPosition.x);
        // Page1 stays active while it is off centre.
        Assert.True(TestWorld.Find("Page1").activeSelf);
    }
}
