/// <summary>
/// Shape of the letter board.
/// </summary>
public enum CharArrayType
{
    Square,
    Honeycomb
}
