using System;
using UnityEngine;

/// <summary>
/// Lays out the letter cells of a square or honeycomb board.
/// </summary>
public static class CharLayoutUtil
{
    // cos(30 degrees).
    public const float COS_30 = 0.8660254f;

    // Places items in a mapSize x mapSize square grid.
    public static void LayoutSquare(RectTransform container, RectTransform[] items, int mapSize, Vector2 cellSize, Vector2 spacing, Vector2 offset)
    {
        throw new NotImplementedException();
    }

    // Places items in a mapSize x mapSize honeycomb grid.
    public static void LayoutHoneycomb(RectTransform container, RectTransform[] items, int mapSize, Vector2 cellSize, Vector2 spacing, Vector2 offset)
    {
        throw new NotImplementedException();
    }

    // Width / height of a honeycomb board of mapSize (columns, rows).
    public static float CalcHoneycombAspectRatio(Vector2 mapSize, Vector2 spacing)
    {
        throw new NotImplementedException();
    }

    // Cell size of a square board that fits bounds.
    public static Vector2 CalcQuareCellSize(int refAxis, Vector2 mapSize, Vector2 bounds, Vector2 spacing)
    {
        throw new NotImplementedException();
    }

    // Cell size of a honeycomb board that fits bounds.
    public static Vector2 CalcHeneycombCellSize(int refAxis, Vector2 mapSize, Vector2 bounds, Vector2 spacing)
    {
        throw new NotImplementedException();
    }
}
