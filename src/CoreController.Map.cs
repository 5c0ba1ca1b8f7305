using UnityEngine;

public partial class CoreController
{
    /// <summary>
    /// Finds the part of the board that holds letters.
    /// map[x, y] is row x, column y.
    /// realMapSize = (occupied columns, occupied rows);
    /// mapOffset = (first occupied column, first occupied row).
    /// </summary>
    private void CalcRealMapSize(char[,] map, out Vector2 realMapSize, out Vector2 mapOffset)
    {
        int rows = map.GetLength(0);
        int columns = map.GetLength(1);

        int columnCount = 0;
        int firstColumn = -1;
        for (int y = 0; y < columns; y++)
        {
            for (int x = 0; x < rows; x++)
            {
                if (map[x, y] != LevelInfo.NULL_CHAR)
                {
                    columnCount++;
                    if (firstColumn < 0)
                    {
                        firstColumn = y;
                    }
                    break;
                }
            }
        }

        int rowCount = 0;
        int firstRow = -1;
        for (int x = 0; x < rows; x++)
        {
            for (int y = 0; y < columns; y++)
            {
                if (map[x, y] != LevelInfo.NULL_CHAR)
                {
                    rowCount++;
                    if (firstRow < 0)
                    {
                        firstRow = x;
                    }
                    break;
                }
            }
        }

        realMapSize = new Vector2(columnCount, rowCount);
        mapOffset = new Vector2(Mathf.Max(firstColumn, 0), Mathf.Max(firstRow, 0));
    }
}
