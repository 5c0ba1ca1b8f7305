/// <summary>
/// One box of the answer area: a letter, a punctuation mark or a space.
/// </summary>
public class AnswerCharItem
{
    // A new item is the space box between words.
    public char value = LevelInfo.SPACE_CHAR;

    public bool revealed;
    public bool hinted;

    // True for punctuation, which is shown but never played.
    public bool IsInactive()
    {
        // The char test is ordinal and case-sensitive. A char not in the set counts as a playable
        // letter.
        return LevelInfo.PUNCTUATION_SET.IndexOf(value) >= 0;
    }

    // True for the space box between words.
    public bool IsEmpty()
    {
        return value == LevelInfo.SPACE_CHAR;
    }
}
