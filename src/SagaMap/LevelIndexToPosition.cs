/*
 * Maps a level index to the player-marker Transform of a LevelPointMaster found among this
 * object's children. The list is gathered lazily, on Start or on the first lookup, and sorted by
 * LevelIndex. List position is then used as the level index, which matches LevelIndex only when
 * the values run from 0 without gaps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.WelnoNex.SagaMap.UIMasters;

namespace Selrolor.WelnoNex.SagaMap
{
    public class LevelIndexToPosition : MonoBehaviour
    {
        List<LevelPointMaster> levelPoints;

        void Start()
        {
            BuildLevelsListIfNull();
        }

        void ValidateList()
        {
            if (levelPoints == null)
            {
                Debug.LogError("LevelIndexToPosition: levelPoints list is null!");
                return;
            }
        }

        public Transform GetLevelPointTransform(int levelIndex)
        { 
            BuildLevelsListIfNull();

            // An out-of-range index is logged and yields null rather than throwing.
            if (levelIndex < 0 || levelIndex >= levelPoints.Count)
            {
                Debug.LogError("LevelIndexToPosition: level index is out of range: " + levelIndex);
                return null;
            }

            return (levelPoints[levelIndex].PlayerMarkerTransform);
        }

        /// <summary>
        /// The list is built only once, so children added or removed later are not reflected.
        /// </summary>
        void BuildLevelsListIfNull()
        {
            if (levelPoints == null)
            {
                levelPoints = new List<LevelPointMaster>();
                GetComponentsInChildren(levelPoints);

                // Orders points by ascending LevelIndex. List.Sort is not stable, so points
                // sharing an index end up in no fixed order.
                levelPoints.Sort(
	                delegate(LevelPointMaster pointA, LevelPointMaster pointB)
	                {
	                    
	                    if( pointA.LevelIndex == pointB.LevelIndex )
	                        return 0;
	                    return pointA.LevelIndex < pointB.LevelIndex ? -1 : 1;
	                }
                );

                ValidateList();
            }
        }

    }
}
