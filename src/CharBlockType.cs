/// <summary>
/// Shape of a letter cell and answer box; its name selects the style.
/// </summary>
public enum CharBlockType
{
    Square,
    Honeycomb
}
