/*
 * Turns the player's typed words into a stored puzzle. A create click splits and checks the words.
 * BuildLevel then grows a square board until LevelFactory produces one that its honeycomb solver
 * can solve, and AY_Puzzle stores that level's JSON. The store callback shows the returned id or a
 * failure message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

using SYVORIX.UIFrame;
using RalbeVex.Public;

/// <summary>
/// Makes a puzzle of the player's words and stores it; its id lets friends fetch it.
/// </summary>
public class CreatePuzzleScreen : AY_ScreenView
{
    private const int WordMinLen = 2;
    private const int WordMaxLen = 10;
    // The most letters in all: an 8x8 board, the largest that creation fills reliably.
    private const int LettersMax = 64;
    // Boards generated at one size before trying a bigger one.
    private const int TriesPerSize = 50;

    [SerializeField]
    private InputField m_WordsInput;
    [SerializeField]
    private Text m_ResultText;

    public override void OnInit()
    {
        base.OnInit();
        rectTransform.TransformFullParent();
    }

    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        // Both fields are cleared on every load, so old words and results don't carry over.
        m_WordsInput.text = string.Empty;
        m_ResultText.text = string.Empty;
    }

    private void OnBtnCreateClick()
    {
        // Upper-casing first lets IsLetters test only A to Z. Separators in a row give empty
        // entries, which are dropped, so "cat,, dog" becomes CAT and DOG.
        string[] words = m_WordsInput.text.ToUpperInvariant().Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            m_ResultText.text = AY_Localization.GetText("CreatePuzzleEmpty");
            return;
        }
        foreach (string word in words)
        {
            if (word.Length < WordMinLen || word.Length > WordMaxLen || !IsLetters(word))
            {
                m_ResultText.text = string.Format(AY_Localization.GetText("CreatePuzzleInvalid"), word, WordMinLen, WordMaxLen);
                return;
            }
        }
        // Example: eight 8-letter words make 64 letters and pass; one more letter fails.
        if (string.Concat(words).Length > LettersMax)
        {
            m_ResultText.text = string.Format(AY_Localization.GetText("CreatePuzzleTooLong"), LettersMax);
            return;
        }
        AY_Puzzle.StorePuzzle(BuildLevel(words), (int result, string id) =>
        {
            // A result of 0 counts as stored; any other value shows the failure text.
            m_ResultText.text = result == 0 ? string.Format(AY_Localization.GetText("CreatePuzzleDone"), id) : AY_Localization.GetText("CreatePuzzleFailed");
        });
    }

    private static bool IsLetters(string word)
    {
        foreach (char c in word)
        {
            if (c < 'A' || c > 'Z')
            {
                return false;
            }
        }
        return true;
    }

    // The smallest board that holds the words, generated until it solves as a honeycomb board.
    private static string BuildLevel(string[] words)
    {
        int letters = 0;
        foreach (string word in words)
        {
            letters += word.Length;
        }
        // This is the smallest side whose square holds all letters: 10 letters give 3*3=9, which
        // is too few, so size becomes 4.
        int size = 2;
        while (size * size < letters)
        {
            size++;
        }
        // Loops with no limit and returns only when a board solves. Every 50th failed try grows
        // the side by one, so tries 1 to 50 use the first size and 51 to 100 the next.
        for (int tries = 1; ; tries++)
        {
            JSONNode level = LevelFactory.GenerateMap(size, words);
            string queue = level["queue"].Value;
            // The game solves in the order the level stores its words.
            string[] stored = new string[words.Length];
            for (int i = 0; i < stored.Length; i++)
            {
                stored[i] = level["words"][i].Value;
            }
            char[,] map = new char[size, size];
            for (int i = 0; i < queue.Length; i++)
            {
                // The queue fills the board row by row: with size 4, index 6 lands at row 1,
                // column 2.
                map[i / size, i % size] = queue[i];
            }
            List<List<CharVector2>> solution = null;
            if (LevelFactory.GetSimpleLevelSolutionEntrance(ref solution, stored, map, size, CharArrayType.Honeycomb))
            {
                return level.ToString();
            }
            if (tries % TriesPerSize == 0)
            {
                size++;
            }
        }
    }

    private void OnBtnBackClick()
    {
        viewManager.GotoScreen("HomeScreen", GetEffectParam("HomeScreen", viewName, SCREEN_BACK));
    }

    protected override void OnAndroidBackClick()
    {
        OnBtnBackClick();
    }
}
