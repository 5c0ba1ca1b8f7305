using System;
using UnityEngine;

/// <summary>
/// Reuses letter cells and answer boxes.
/// </summary>
public class CellPool : MonoBehaviour
{
    public CharButton FetchCharButton(CharBlockType type)
    {
        throw new NotImplementedException();
    }

    public void BackCharButton(CharButton button, CharBlockType type)
    {
        throw new NotImplementedException();
    }

    public AnswerBox FetchAnswerBox(CharBlockType type)
    {
        throw new NotImplementedException();
    }

    public void BackAnswerBox(AnswerBox box, CharBlockType type)
    {
        throw new NotImplementedException();
    }
}
