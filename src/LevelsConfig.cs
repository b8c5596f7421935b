/*
 * Maps total experience to a level by walking a serializable list of per-level experience costs.
 */
using System.Collections.Generic;

namespace Selrolor.WelnoNex
{
    [System.Serializable]
    public class LevelData
    {
        public int Level;
        public int ExpToNextLevel;
    }

    [System.Serializable]
    public class LevelsConfig
    {
        public List<LevelData> Levels;

        /// <summary>
        /// Subtracts each cost in order and stops at the first entry that drives the total
        /// negative, or at the last entry; with costs 100, 200 and 300, a total of 250 lands on the
        /// second entry and 1000 caps at the third.
        /// </summary>
        public int GetLevel(int totalExperience)
        {
            LevelData levelData = null;

            for (int i = 0; i < Levels.Count; i++)
            {
                totalExperience -= Levels[i].ExpToNextLevel;

                if (totalExperience < 0 || i == Levels.Count - 1)
                {
                    levelData = Levels[i];
                    break;
                }
            }

            return levelData.Level;
        }

        public LevelData GetLevelData(int totalExperience)
        {
            // Assumes entry i holds Level i+1, so the level number doubles as a one-based index.
            return Levels[GetLevel(totalExperience) - 1];
        }

        public int GetPreviousLevelsExperience(int level)
        {
            int totalExperience = 0;

            for (int i = 0; i < (level - 1); i++)
            {
                LevelData levelData = Levels[i];
                totalExperience += levelData.ExpToNextLevel;
            }

            return totalExperience;
        }
    }
}
