/*
 * Groups the routes from one starting slot by the last-row column they end in, one list per
 * column. Lookups index straight into the array, so a column must be below the count given to the
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.Minigames
{
    [System.Serializable]
    public class RacketMinigamePathMapping
    {
        [System.Serializable]
        private struct MappingList
        {
            public List<RacketMinigamePath> list;
        }

        [SerializeField]
        private MappingList[] mappings;

        public RacketMinigamePathMapping(int numberOfTargetColumns)
        {
            mappings = new MappingList[numberOfTargetColumns];

            for (int i = 0; i < mappings.Length; ++i)
            {
                mappings[i].list = new List<RacketMinigamePath>();
            }
        }

        public void AddPathToTarget(int targetColumn, RacketMinigamePath path)
        {
            mappings[targetColumn].list.Add(path);
        }

        /// <summary>
        /// Returns null when no path reaches the column; otherwise returns one of its paths, each
        /// with equal chance.
        /// </summary>
        public RacketMinigamePath GetRandomPathTo(int columnIndex)
        {
            int n = mappings[columnIndex].list.Count;
            if (n == 0)
            {
                return null;
            }
            int index = Random.Range(0, n);
            return mappings[columnIndex].list[index];
        }

        /// <summary>
        /// Draws evenly over every stored path regardless of target, so a column's chance is its
        /// share of all paths; 3 of 12 paths gives 25%.
        /// </summary>
        public RacketMinigamePath GetRandomPath()
        {
            List<RacketMinigamePath> pathsFlatList = new List<RacketMinigamePath>();
            for (int i = 0; i < this.mappings.Length; ++i)
            {
                pathsFlatList.AddRange(mappings[i].list);
            }
            int index = Random.Range(0, pathsFlatList.Count);
            return pathsFlatList[index];
        }

        public int GetNumberOfPathsTo(int targetColumn)
        {
            return mappings[targetColumn].list.Count;
        }
    }
}
