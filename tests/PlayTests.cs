/*
 * Plays levels on PlayGroundScreen: Open sets GameApp.Mode and the player's selected pack and
 * level, goes to that screen, runs two seconds of frames and takes the board's CoreController.
 * Cells are found by CharButton plus row_column, row 0 at the bottom, and Swipe turns such a list
 * into one drag followed by time for the animations to settle. PlayToEnd rebuilds the level's map
 * from its queue, asks LevelFactory for a solution and swipes it word by word. Each test first
 * boots a new world through TestWorld.Boot.
 */
using System.Collections.Generic;
using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Levels played on PlayGroundScreen, opened by the view manager, with taps and swipes.
public class PlayTests
{
    /// <summary>
    /// Read through GameApp each time, since TestWorld.Boot assigns a new Player.
    /// </summary>
    static Player player { get { return GameApp.player; } }

    static CoreController Open(GameMode mode, int pack = 1, int sub = 1)
    {
        // All three are set before GotoScreen, since the screen opens on them; the two seconds of
        // frames let the board build before Board is looked up.
        GameApp.Mode = mode;
        player.SelectedMainLevel = pack;
        player.SelectedSubLevel = sub;
        AY_ViewManager.main.GotoScreen("PlayGroundScreen", AY_EffectType.None);
        Engine.Run(2f);
        return TestWorld.Find("Board").GetComponent<CoreController>();
    }

    // A puzzle of the server's, as FetchPuzzleDialog hands it over.
    static CoreController OpenFetched(string levelJson)
    {
        // Sets the fetched id and puzzle as FetchPuzzleDialog would, then opens Fetched mode,
        // which plays that puzzle.
        player.fetchedPuzzleID = "B";
        player.fetchedPuzzle = new LevelInfo(levelJson);
        return Open(GameMode.Fetched);
    }

    static void Swipe(params string[] cells)
    {
        // Every cell is looked up before the drag starts, so a cell with no active button throws
        // from TestWorld.Find instead of swiping part of a path.
        GameObject[] path = new GameObject[cells.Length];
        for (int i = 0; i < cells.Length; i++)
        {
            path[i] = TestWorld.Find("CharButton" + cells[i]);
        }
        Engine.Swipe(path);
        // A second and a half lets the reveal and the fall of letters finish before the next
        // check.
        Engine.Run(1.5f);
    }

    // Swipes the words in the order the game's solver finds them.
    static void PlayToEnd(CoreController core)
    {
        LevelInfo level = core.levelInfo;
        int n = level.mapSize;
        char[,] map = new char[n, n];
        // The queue runs row by row, so index i goes to row i / n, column i % n; with n = 2, i = 2
        // lands on row 1, column 0.
        for (int i = 0; i < n * n; i++)
        {
            map[i / n, i % n] = level.queue[i];
        }
        List<List<CharVector2>> solution = new List<List<CharVector2>>();
        // The solver fills solution with one cell list per word in an order it can play; false
        // means it found none and fails the test.
        Assert.True(LevelFactory.GetSimpleLevelSolutionEntrance(ref solution, level.words, map, n, CharArrayType.Honeycomb));
        foreach (List<CharVector2> word in solution)
        {
            // Each cell becomes the row_column suffix of its button name.
            Swipe(word.ConvertAll(c => c.x + "_" + c.y).ToArray());
        }
    }

    static string Letter(string cell)
    {
        // includeInactive true finds the label even under an inactive child; an emptied cell reads
        // as an empty string.
        return TestWorld.Find("CharButton" + cell).GetComponentInChildren<Text>(true).text;
    }

    static string Top()
    {
        return AY_ViewManager.main.GetCurrScreenOrDialog().viewName;
    }

    [Fact]
    public void RightWordsAreRevealedLettersFallAndTheWinLeadsToTheNextLevel()
    {
        TestWorld.Boot();
        CoreController core = Open(GameMode.Normal);
        // "GHOI": G and H on the bottom row, O and I above them.
        Assert.Equal("G", Letter("0_0"));
        Assert.Equal("O", Letter("1_0"));

        Swipe("0_0", "1_0");
        Assert.Equal("", Letter("0_0"));
        Assert.Equal("H", Letter("0_1"));
        Assert.Equal("I", Letter("1_1"));
        Assert.Equal("G", TestWorld.Find("G").GetComponentInChildren<Text>().text);
        Assert.Equal("q_0_0_1_0_0_0", AY_Data.GetString("hintrecorder", "1", "n"));
        // The saved record marks the first of the two words revealed and the second not.
        Assert.Equal(new[] { true, false }, player.LoadLevelRecord(GameMode.Normal, "1", core.levelInfo).revealed);

        // The second word solves the level and raises TopLevel at once.
        Swipe("0_1", "1_1");
        Assert.Equal(2, player.TopLevel);
        // The extra second lets the next level load, which opens SizeMentionDialog over the board.
        Engine.Run(1f);
        Assert.Equal("SizeMentionDialog", Top());
        Assert.Equal(2, core.levelInfo.id);
        Assert.DoesNotContain(Engine.LogLines, l => l.StartsWith("[Error]"));

        // A level given without a record starts with nothing found.
        core.InitLevel(core.levelInfo);
        // InitLevel, InitCharBlocks and InitAnswer run in that order, rebuilding the board for the
        // loaded level with its own first letter.
        core.InitCharBlocks();
        core.InitAnswer();
        Assert.False(core.levelRecord.isSolved);
        Assert.Equal("T", Letter("0_0"));
    }

    [Fact]
    public void WrongWordsAndForbiddenHoneycombLinksAreRefused()
    {
        TestWorld.Boot();
        CoreController core = Open(GameMode.Normal, 1, 2);
        // "TACGD-O--": T A C on the bottom row; D sits up and to the right of T, across an even column.
        Engine.PointerDown(TestWorld.Find("CharButton0_0"));
        // Moving onto 1_1 adds nothing, so D can't follow T; A at 0_1 then does.
        Engine.PointerEnter(TestWorld.Find("CharButton1_1"));
        Assert.Equal("T", core.pressedString);
        Engine.PointerEnter(TestWorld.Find("CharButton0_1"));
        Assert.Equal("TA", core.pressedString);
        // Releasing on TA, no word of the level, clears the string and leaves the board as it was.
        Engine.PointerUp(TestWorld.Find("CharButton0_1"));
        Engine.Run(1f);
        Assert.Equal("", core.pressedString);
        Assert.Equal("T", Letter("0_0"));
        Assert.False(core.IsSolved());
    }

    [Fact]
    public void HintRevealsALetterAndSpendsOneUntilNoneAreLeft()
    {
        TestWorld.Boot();
        Open(GameMode.Normal);
        int hints = HintMgr.count;
        // One tap spends one hint, shows G in the answer and updates the Count label to match.
        Engine.Tap(TestWorld.Find("BtnHint"));
        Assert.Equal(hints - 1, HintMgr.count);
        Assert.Equal("G", TestWorld.Find("G").GetComponentInChildren<Text>().text);
        Assert.Equal((hints - 1).ToString(), TestWorld.Find("Count").GetComponent<Text>().text);

        // Spending the whole count leaves none, so the next tap opens OutOfHintDialog.
        HintMgr.UseHint(HintMgr.count);
        Engine.Tap(TestWorld.Find("BtnHint"));
        Assert.Equal("OutOfHintDialog", Top());
        Engine.Tap(TestWorld.Find("BtnMoreHints"));
        Engine.Run(1f);
        Assert.Equal("MoreHintDialog", Top());
    }

    [Fact]
    public void SolutionSpendsItsHintsAndGuidesToTheEnd()
    {
        TestWorld.Boot();
        CoreController core = Open(GameMode.Normal, 1, 3);
        // After the solution is taken, HintMgr.count is 0 for this new player, the board is
        // solving and the record counts as hint-solved.
        Engine.Tap(TestWorld.Find("BtnSolution"));
        Engine.Tap(TestWorld.Find("BtnUseSolution"));
        Engine.Run(2f);
        Assert.Equal(0, HintMgr.count);
        Assert.True(core.solving);
        Assert.True(core.levelRecord.isHintSolved);

        // Swiping the solver's words finishes pack 1 level 3, raising TopLevel to 4.
        PlayToEnd(core);
        Assert.Equal(4, player.TopLevel);
    }

    [Fact]
    public void PressingTheBoardPausesBothTheSolutionAndTheDemo()
    {
        TestWorld.Boot();
        Open(GameMode.Normal);
        // Level 1 plays the gesture demo; the solution is asked for while it runs, then a tap misses.
        Engine.Tap(TestWorld.Find("BtnSolution"));
        Engine.Tap(TestWorld.Find("BtnUseSolution"));
        Engine.Run(2f);
        // A single tap on a cell makes no word, so it counts as a miss.
        Engine.Tap(TestWorld.Find("CharButton0_0"));
        Engine.Run(1f);

        // While a finger stays on the board, no guide hand shows.
        Engine.PointerDown(TestWorld.Find("CharButton0_0"));
        for (int i = 0; i < 10; i++)
        {
            Engine.Run(0.5f);
            Assert.Null(Engine.Find("GuideHand"));
        }
    }

    [Fact]
    public void LastLevelOfAPackOpensWinMainLevelScreenWithThePackReward()
    {
        TestWorld.Boot();
        // The cheat unlocks up to level 4 first, so the last level of pack 1 can be opened.
        GameCheat.ExecuteCheatCode("gotolevel4", false);
        int hints = HintMgr.count;
        PlayToEnd(Open(GameMode.Normal, 1, 4));
        Assert.Equal("WinMainLevelScreen", Top());
        // Winning the pack's last level adds the pack reward to the hints held before.
        Assert.Equal(hints + 3, HintMgr.count);
        Engine.Run(1f);
        // After a second the fill bar is full, to two decimal places.
        Assert.Equal(1f, TestWorld.Find("Front").GetComponent<Image>().fillAmount, 2);

        Engine.Tap(TestWorld.Find("BtnContinue"));
        Engine.Run(2f);
        // Continue opens the next level, id 5, the one after the last of pack 1.
        Assert.Equal(5, TestWorld.Find("Board").GetComponent<CoreController>().levelInfo.id);
    }

    [Fact]
    public void DailyAndFetchedWinsOpenTheirDialogs()
    {
        TestWorld.Boot();
        PlayToEnd(Open(GameMode.Daily));
        Assert.Equal("FinishDailyDialog", Top());
        Assert.Equal("You got 1 hint!", TestWorld.Find("Bonus").GetComponent<Text>().text);
        Assert.Equal(GameApp.levelMgr.CurrentDailyLevel, player.DailyTopFinishedLevel);
        // The finish dialog's button leaves the play ground, so the fetched puzzle below opens it
        // afresh.
        Engine.Tap(TestWorld.Find("BtnAfterFinishDaily"));
        Engine.Run(1f);
        Assert.Null(Engine.Find("PlayGroundScreen"));

        CoreController core = OpenFetched("{\"q\":\"ABCB-----\",\"ws\":[\"AB\",\"BC\"]}");
        Swipe("0_0", "1_0");
        // After AB is gone, the remaining B and C sit side by side on the bottom row.
        Swipe("0_1", "0_2");
        Assert.Equal("FinishCreatePuzzleDialog", Top());
        Assert.True(player.LoadLevelRecord(GameMode.Fetched, "1", core.levelInfo).isSolved);
    }

    [Fact]
    public void SingleTapsStuckBoardsAndResetOpenTheirHelp()
    {
        TestWorld.Boot();
        OpenFetched("{\"q\":\"ABCB-----\",\"ws\":[\"AB\",\"BC\"]}");
        // Three separate taps, half a second apart, open SwipeDialog.
        for (int i = 0; i < 3; i++)
        {
            Engine.Tap(TestWorld.Find("CharButton0_0"));
            Engine.Run(0.5f);
        }
        Assert.Equal("SwipeDialog", Top());
        AY_ViewManager.main.CloseCurrDialog(AY_EffectType.None);

        // Taking the middle B leaves the other B and the C apart.
        Swipe("0_0", "0_1");
        Assert.Equal("StackDialog", Top());
        AY_ViewManager.main.CloseCurrDialog(AY_EffectType.None);
        // Reset puts the board back as it started, with A and B at 0_0 and 0_1.
        Engine.Tap(TestWorld.Find("BtnReset"));
        Engine.Run(1f);
        Assert.Equal("A", Letter("0_0"));
        Assert.Equal("B", Letter("0_1"));
    }

    [Fact]
    public void ShopAnswersUnpaidAndOpensShopFailedDialog()
    {
        TestWorld.Boot();
        int hints = HintMgr.count;
        AY_ViewManager.main.PopupDialogByDef("ShopDialog");
        Assert.Equal("$0.99", TestWorld.Find("hint_1").GetComponent<Text>().text);
        // The purchase is not paid, so ShopFailedDialog opens and the hint count is unchanged.
        Engine.Tap(TestWorld.Find("BtnBuy1"));
        Engine.Run(1f);
        Assert.Equal("ShopFailedDialog", Top());
        Assert.Equal(hints, HintMgr.count);
    }
}
