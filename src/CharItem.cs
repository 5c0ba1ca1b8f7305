/// <summary>
/// The letter on one board cell.
/// </summary>
public class CharItem
{
    public int x;
    public int y;
    public char value;

    public CharItem(int x, int y, char value)
    {
        this.x = x;
        this.y = y;
        this.value = value;
    }

    // True when the cell holds no letter.
    public bool IsNullChar()
    {
        return value == LevelInfo.NULL_CHAR;
    }
}
