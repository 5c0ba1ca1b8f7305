/// <summary>
/// A board position (x row, y column) that can link to the next one.
/// </summary>
public class CharVector2
{
    public int x;
    public int y;

    // Next position of a word path.
    public CharVector2 Child { get; set; }

    public CharVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
