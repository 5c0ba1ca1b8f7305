/*
 * Checks LevelInfo's JSON reading and writing, and runs LevelFactory's static board routines
 * straight on char grids, plus one puzzle creation driven through the UI. Boards are square
 * char[row, column] grids whose '-' cells are empty, and a LevelInfo queue holds them row by row,
 * so a queue of n*n characters gives mapSize n. The solver tests show that words are taken in the
 * given order. Each removal lets the letters move toward row 0 before the next word is searched.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RalbeVex.Public;
using UnityEngine.UI;
using Xunit;

// The level format and the board rules of LevelInfo and LevelFactory.
public class LevelRulesTests
{
    /// <summary>
    /// Builds a square grid indexed [row, column] from row strings, with its size taken from the
    /// number of rows, so each row needs at least that many characters; Map("AB", "CD") gives
    /// map[1,0] = 'C'.
    /// </summary>
    static char[,] Map(params string[] rows)
    {
        var map = new char[rows.Length, rows.Length];
        for (int x = 0; x < rows.Length; x++)
        {
            for (int y = 0; y < rows.Length; y++)
            {
                map[x, y] = rows[x][y];
            }
        }
        return map;
    }

    [Fact]
    public void FromJsonReadsBothKeySpellingsAndMakesEveryBoardHoneycomb()
    {
        var longForm = new LevelInfo("{\"game_mode\":\"xsq\",\"queue\":\"ABCD\",\"words\":[\"AB\",\"CD\"]}");
        var shortForm = new LevelInfo("{\"gm\":\"xst\",\"q\":\"ABCD\",\"ws\":[\"AB\",\"CD\"]}");

        // A queue of 4 characters makes a 2x2 board, and game modes xsq and xst both give
        // honeycomb boards.
        foreach (var info in new[] { longForm, shortForm })
        {
            Assert.Equal("ABCD", info.queue);
            Assert.Equal(2, info.mapSize);
            Assert.Equal(new[] { "AB", "CD" }, info.words);
            Assert.Equal(CharArrayType.Honeycomb, info.arrayType);
        }
        Assert.Equal(ClueType.Theme, shortForm.clueType);
    }

    [Fact]
    public void PunctuationStaysInWordsOrigAndIsMappedByCharIndices()
    {
        var info = new LevelInfo("{\"q\":\"DONTSTOP-\",\"s\":\"DON'T STOP!\"}");

        // DON'T keeps its apostrophe in wordsOrig, so the T of DONT sits at index 4; STOP! maps
        // straight onto 0 to 3 because its ! comes last.
        Assert.Equal(new[] { "DON'T", "STOP!" }, info.wordsOrig);
        Assert.Equal(new[] { "DONT", "STOP" }, info.words);
        Assert.Equal(new[] { 0, 1, 2, 4 }, info.charIndicesInOrig[0]);
        Assert.Equal(new[] { 0, 1, 2, 3 }, info.charIndicesInOrig[1]);
    }

    [Fact]
    public void BadLevelsAreRefused()
    {
        var info = new LevelInfo();
        // A 5-character queue is not square, a word longer than the queue can't fit, and a missing
        // queue or word list is refused; the first failure leaves mapSize at 0.
        Assert.False(info.FromJson("{\"queue\":\"ABCDE\",\"words\":[\"AB\"]}"));
        Assert.Equal(0, info.mapSize);
        Assert.False(info.FromJson("{\"queue\":\"ABCD\",\"words\":[\"ABCDEFGHIJK\"]}"));
        Assert.False(info.FromJson("{\"words\":[\"AB\"]}"));
        Assert.False(info.FromJson("{\"queue\":\"ABCD\"}"));
    }

    [Fact]
    public void ToJsonParsesBack()
    {
        var info = new LevelInfo("{\"q\":\"CATS\",\"ws\":[\"CAT\",\"S\"]}");
        var again = new LevelInfo(info.ToJson());

        Assert.Equal(info.queue, again.queue);
        Assert.Equal(info.words, again.words);
    }

    [Fact]
    public void GeneratedMapIsSolvedByTheSolver()
    {
        var words = new[] { "HI", "STUDIO", "GAMES" };
        var info = new LevelInfo(LevelFactory.GenerateMap(4, words));

        // The queue fills all 16 cells of the 4x4 board, though the words hold 13 letters.
        Assert.Equal(16, info.queue.Length);
        var map = Map(info.queue.Substring(0, 4), info.queue.Substring(4, 4), info.queue.Substring(8, 4), info.queue.Substring(12, 4));
        var result = new List<List<CharVector2>>();
        // The solver gives one path per word, in word order, each path with one cell per letter.
        Assert.True(LevelFactory.GetSimpleLevelSolutionEntrance(ref result, info.words, map, 4));
        Assert.Equal(3, result.Count);
        for (int i = 0; i < result.Count; i++)
        {
            Assert.Equal(info.words[i].Length, result[i].Count);
        }

        // GetSolution hands the same paths back to its caller.
        List<CharVector2>[] lists;
        Assert.True(LevelFactory.GetSolution(map, 4, info.words.ToList(), out lists));
        for (int i = 0; i < result.Count; i++)
        {
            Assert.Equal(result[i].ConvertAll(c => c.x + "_" + c.y), lists[i].ConvertAll(c => c.x + "_" + c.y));
        }

        // SetMap lays out its whole 5x5 sample board.
        TestWorld.NewDataFolder();
        // The queue read back has 25 cells, the 5x5 sample board row by row.
        new UnityEngine.GameObject("Factory").AddComponent<LevelFactory>().SetMap();
        Assert.Equal("HPLKNTAAAOGINDGEXROI-RDMN", LevelFactory.MapInfoToJson()["queue"].Value);
    }

    [Fact]
    public void HoneycombForbidsTheDiagonalThatSquareAllows()
    {
        // A at (0,0), B at (1,1): column 0 is even, so the step x+1 to the next column is not a honeycomb link.
        var diagonal = Map("A-", "-B");
        var result = new List<List<CharVector2>>();
        Assert.True(LevelFactory.GetSimpleLevelSolutionEntrance(ref result, new[] { "AB" }, diagonal, 2, CharArrayType.Square));
        Assert.False(LevelFactory.GetSimpleLevelSolutionEntrance(ref result, new[] { "AB" }, diagonal, 2, CharArrayType.Honeycomb));

        // The other diagonal from an even column is a honeycomb link.
        var allowed = Map("-B", "A-");
        Assert.True(LevelFactory.GetSimpleLevelSolutionEntrance(ref result, new[] { "AB" }, allowed, 2, CharArrayType.Honeycomb));
    }

    [Fact]
    public void SolverNeedsTheLettersToFallBetweenWords()
    {
        // "CAT" is only formed after "DOG" leaves the board and the letters fall.
        var map = Map("C-T", "DOG", "-A-");
        var result = new List<List<CharVector2>>();
        // Letters move toward row 0, so taking DOG out of row 1 brings the A from row 2 up beside
        // C and T; with CAT first, that A is two rows from C and the search fails.
        Assert.True(LevelFactory.GetSimpleLevelSolutionEntrance(ref result, new[] { "DOG", "CAT" }, map, 3));
        Assert.False(LevelFactory.GetSimpleLevelSolutionEntrance(ref result, new[] { "CAT", "DOG" }, map, 3));
    }

    [Fact]
    public void MapIsStuckOnlyWhenNoWordCanBeFormed()
    {
        // AB side by side leaves a word to form, but A and B in opposite corners of a 3x3 grid are
        // not adjacent, so that board is stuck.
        Assert.False(LevelFactory.ifMapStuck(Map("AB-", "---", "---"), 3, new List<string> { "AB" }));
        Assert.True(LevelFactory.ifMapStuck(Map("A--", "---", "--B"), 3, new List<string> { "AB" }));

        // On a honeycomb board the diagonal that a square board allows is no way out.
        Assert.False(LevelFactory.ifMapStuck(Map("A-", "-B"), 2, new List<string> { "AB" }));
        Assert.True(LevelFactory.ifMapStuck(Map("A-", "-B"), 2, new List<string> { "AB" }, CharArrayType.Honeycomb));
    }

    [Fact]
    public void CreatedPuzzlesSolveInTheOrderTheyStoreTheirWords()
    {
        TestWorld.BootPlayer();
        UnityPlayer.Execute("tap BtnCreatePuzzle");
        // Each pass creates a puzzle from three words through the UI, reads its id from the Result
        // text and fetches the stored level; json is read right after FetchPuzzle, so the callback
        // must run before the call returns.
        for (int i = 0; i < 10; i++)
        {
            UnityPlayer.Execute("type Words hello world puzzle");
            UnityPlayer.Execute("tap BtnCreate");
            string id = Regex.Match(TestWorld.Find("Result").GetComponent<Text>().text, "id is (\\w+)").Groups[1].Value;
            string json = null;
            AY_Puzzle.FetchPuzzle(id, (int result, string level) => json = level);
            var info = new LevelInfo(json);
            var map = Map(Enumerable.Range(0, info.mapSize).Select(row => info.queue.Substring(row * info.mapSize, info.mapSize)).ToArray());
            var solution = new List<List<CharVector2>>();
            Assert.True(LevelFactory.GetSimpleLevelSolutionEntrance(ref solution, info.words, map, info.mapSize, CharArrayType.Honeycomb));
            Assert.Equal(4, info.mapSize);
        }
    }

    [Fact]
    public void RemoveWordLetsTheLettersFall()
    {
        var map = Map("ABC", "DEF", "GHI");
        // Removing A at (0,0) and E at (1,1) shifts the lower letters of each column up one row
        // and leaves '-' at the bottom: column 0 A,D,G becomes D,G,-, column 1 B,E,H becomes
        // B,H,-, and column 2 stays C,F,I.
        LevelFactory.RemoveWord(new List<CharVector2> { new CharVector2(0, 0), new CharVector2(1, 1) }, ref map, 3);

        Assert.Equal(new[] { 'D', 'B', 'C' }, new[] { map[0, 0], map[0, 1], map[0, 2] });
        Assert.Equal(new[] { 'G', 'H', 'F' }, new[] { map[1, 0], map[1, 1], map[1, 2] });
        Assert.Equal(new[] { '-', '-', 'I' }, new[] { map[2, 0], map[2, 1], map[2, 2] });
    }
}
