using UnityEngine;

public partial class CoreController
{
    /// <summary>
    /// Finds the block of the board that holds letters (map[x, y] is row x, column y):
    /// realMapSize = (occupied columns, occupied rows), mapOffset = (first occupied column, first occupied row).
    /// </summary>
    private void CalcRealMapSize(char[,] map, out Vector2 realMapSize, out Vector2 mapOffset)
    {
        bool[] rows = new bool[map.GetLength(0)];
        bool[] columns = new bool[map.GetLength(1)];
        for (int x = 0; x < rows.Length; x++)
        {
            for (int y = 0; y < columns.Length; y++)
            {
                if (map[x, y] != LevelInfo.NULL_CHAR)
                {
                    rows[x] = true;
                    columns[y] = true;
                }
            }
        }
        realMapSize = new Vector2(System.Array.FindAll(columns, used => used).Length, System.Array.FindAll(rows, used => used).Length);
        mapOffset = new Vector2(Mathf.Max(0, System.Array.IndexOf(columns, true)), Mathf.Max(0, System.Array.IndexOf(rows, true)));
    }
}
