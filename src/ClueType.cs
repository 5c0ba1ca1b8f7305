/// <summary>
/// Kind of clue the level's words make.
/// </summary>
public enum ClueType
{
    None,
    Theme,
    Saying
}
