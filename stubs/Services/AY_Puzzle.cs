// Stand-in for the puzzle server: stores created puzzles and fetches them by id.
using System;

namespace RalbeVex.Public
{
    public static class AY_Puzzle
    {
        // Callback gets result (0 found, 1 not found, 2 service error) and the level JSON.
        public static void FetchPuzzle(string id, Action<int, string> callback)
        {
            throw new NotImplementedException();
        }

        // Counts a pass of the puzzle.
        public static void PassPuzzle(string id, Action<int> callback)
        {
            throw new NotImplementedException();
        }
    }
}
