using UnityEngine;

/// <summary>
/// Lays out the letter cells of a square or honeycomb board. Item i is row i / mapSize (row 0 at
/// the bottom) and column i % mapSize. In a honeycomb the even columns sit half a cell lower,
/// so a cell links to the next columns at its own row and the row below (even) or above (odd).
/// </summary>
public static class CharLayoutUtil
{
    // cos(30 degrees): the height of a flat hexagon over its width.
    public const float COS_30 = 0.8660254f;

    // Places items in a mapSize x mapSize square grid.
    public static void LayoutSquare(RectTransform container, RectTransform[] items, int mapSize, Vector2 cellSize, Vector2 spacing, Vector2 offset)
    {
        Vector2 step = cellSize + spacing;
        Layout(items, mapSize, cellSize, step, 0f, offset);
    }

    // Places items in a mapSize x mapSize honeycomb grid.
    public static void LayoutHoneycomb(RectTransform container, RectTransform[] items, int mapSize, Vector2 cellSize, Vector2 spacing, Vector2 offset)
    {
        // Columns overlap by a quarter of a cell. For example, a 100-wide cell with no spacing
        // gives a column step of 75.
        Vector2 step = new Vector2((cellSize.x + spacing.x / COS_30) * 0.75f, cellSize.y + spacing.y);
        // Even columns drop by half a row step.
        Layout(items, mapSize, cellSize, step, step.y / 2f, offset);
    }

    private static void Layout(RectTransform[] items, int mapSize, Vector2 cellSize, Vector2 step, float evenShift, Vector2 offset)
    {
        // Centres the grid on offset. For example, mapSize 4 gives centre 1.5, so columns sit at
        // -1.5, -0.5, 0.5 and 1.5 steps.
        float center = (mapSize - 1) / 2f;
        for (int i = 0; i < items.Length; i++)
        {
            int row = i / mapSize;
            int column = i % mapSize;
            float shift = column % 2 == 0 ? evenShift : 0f;
            items[i].sizeDelta = cellSize;
            items[i].localPosition = new Vector3((column - center) * step.x + offset.x, (row - center) * step.y - shift + offset.y, 0f);
        }
    }

    // Width / height of a honeycomb board of mapSize (columns, rows), spacing a share of the cell.
    public static float CalcHoneycombAspectRatio(Vector2 mapSize, Vector2 spacing)
    {
        // Measured in cell widths. For example, 4 columns with no spacing give 0.75 * 3 + 1 =
        // 3.25.
        float width = 0.75f * (mapSize.x - 1) * (1f + spacing.x) + 1f;
        // The half cell is the drop of the even columns, so a single column has none. For example,
        // a 4x4 board with no spacing gives 0.866 * 4.5 = 3.90, a ratio of about 0.83.
        float height = COS_30 * ((mapSize.y + (mapSize.x > 1 ? 0.5f : 0f)) + spacing.y * (mapSize.y - 1));
        return width / height;
    }

    // Cell size of a square board that fits bounds along refAxis (1 across, 2 down).
    public static Vector2 CalcSquareCellSize(int refAxis, Vector2 mapSize, Vector2 bounds, Vector2 spacing)
    {
        float side = refAxis == 1
            ? (bounds.x - (mapSize.x - 1) * spacing.x) / mapSize.x
            : (bounds.y - (mapSize.y - 1) * spacing.y) / mapSize.y;
        return new Vector2(side, side);
    }

    // Cell size of a honeycomb board that fits bounds along refAxis (1 across, 2 down).
    public static Vector2 CalcHoneycombCellSize(int refAxis, Vector2 mapSize, Vector2 bounds, Vector2 spacing)
    {
        float width = refAxis == 1
            ? (bounds.x - (mapSize.x - 1) * spacing.x) / (0.75f * (mapSize.x - 1) + 1f)
            : (bounds.y - (mapSize.y - 1) * spacing.y) / (mapSize.y + 0.5f) / COS_30;
        return new Vector2(width, width * COS_30);
    }
}
