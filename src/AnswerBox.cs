using System;
using UnityEngine;

/// <summary>
/// One box of the answer area.
/// </summary>
public class AnswerBox : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hinted,
        Revealed
    }

    public AnswerCharItem data
    {
        get { throw new NotImplementedException(); }
    }

    public float preferredWidth
    {
        get { throw new NotImplementedException(); }
    }

    public float preferredHeight
    {
        get { throw new NotImplementedException(); }
    }

    public void Init(CoreController owner, AnswerCharItem data, Vector2 boxSize, CoreController.AnswerBoxStyle style)
    {
        throw new NotImplementedException();
    }

    public void SetCurrState(State s, bool useTransition)
    {
        throw new NotImplementedException();
    }

    public void SetCharTextScale(Vector2 scale)
    {
        throw new NotImplementedException();
    }

    // Marks the box as the next to solve.
    public void Light(bool useAnim)
    {
        throw new NotImplementedException();
    }

    public void Darken()
    {
        throw new NotImplementedException();
    }

    public void Reset()
    {
        throw new NotImplementedException();
    }
}
