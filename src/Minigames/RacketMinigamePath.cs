/*
 * Records one ball route as the column index taken in each row. Reading a row beyond the array
 * gives column 0, and CreateCopy gives an independent array for branching.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.Minigames
{
    [System.Serializable]
    public class RacketMinigamePath
    {
        [SerializeField] private int[] Path;

        public RacketMinigamePath(int pathDepth)
        {
            Path = new int[pathDepth];
        }

        public int GetColumnIndexAtRow(int row)
        {
            return Path.Length > row ? Path[row] : 0;
        }

        public void SetPathElement(int columnIndex, int row)
        {
            Path[row] = columnIndex;
        }

        public RacketMinigamePath CreateCopy()
        {
            RacketMinigamePath copy = new RacketMinigamePath(this.Path.Length);

            System.Array.Copy(Path, copy.Path, Path.Length);

            return copy;
        }
    }
}
