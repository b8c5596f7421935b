/*
 * Implements ISagaMapDataProvider from inspector-set fields, so the saga map can run on
 * hand-picked values. Most getters return their current or target field unchanged. Energy times,
 * price and player name are fixed at DateTime.MinValue or empty, the callback methods do nothing,
 * and map progression is 0. Player marker positions are resolved through the assigned
 * LevelIndexToPosition.
 */
using System;
using UnityEngine;
using Selrolor.WelnoNex.SagaMap.DataStructures;

namespace Selrolor.WelnoNex.SagaMap
{
    public class SagaMapDebugDataProvider : MonoBehaviour, ISagaMapDataProvider
    {
        [Header("Magazine Point")]

        public string pictureId = "idPlaceholder";

        public PictureStatus pictureCurrentStatus;
        public PictureStatus pictureTargetStatus;

        public Sprite pictureIconImage;
        public string pictureTitleText = "Title";
        public string pictureDateText = "14 Jul";


        [Header("Level Point")]
        public LevelInfo levelData;

        [Header("Stars")]

        public int currentStarsNum;
        public int targetStarsNum;

        [Header("Hearts")]

        public int currentHeartsNum;
        public int targetHeartsNum;

        [Header("Silver Balls")]

        public UInt32 initialHardCurrencyNum;
        public UInt32 targetHardCurrencyNum;

        [Header("Player Marker")]

        public int initialLevelIndex;
        public int targetLevelIndex;

        public LevelIndexToPosition levelIndexToPosition;

        public Sprite playerUserpicImage;

        /// <summary>
        /// Writes the requested index into the single levelData field before returning it. The
        /// field keeps the last requested index.
        /// </summary>
        public LevelInfo GetLevelInfo(int levelIndex)
        {
            levelData.LevelIndex = levelIndex;

            return levelData;
        }

        /// <summary>
        /// Ignores the argument and reports this.pictureId. pictureDateText is not included in the
        /// result.
        /// </summary>
        public PictureInfo GetPictureInfo(string pictureId)
        {
            PictureInfo pictureInfo = new PictureInfo() { 
                                  PictureId = this.pictureId,
                                  CurrentStatus = pictureCurrentStatus,
                                  TargetStatus = pictureTargetStatus,
                                  IconImage = pictureIconImage,
                                  TitleTextLocalized = pictureTitleText};

            return pictureInfo;
        }

        public int GetCurrentStarsNum()
        {
            return currentStarsNum;
        }

        public int GetTargetStarsNum()
        {
            return targetStarsNum;
        }

        /// <summary>
        /// Fixed ceiling of 30, regardless of the star fields.
        /// </summary>
        public int GetMaxStarsNum()
        {
            return 30;
        }

        public bool GetInfiniteHeartsState()
        {
            return false;
        }

        public int GetCurrentHeartsNum()
        {
            return currentHeartsNum;
        }

        public int GetTargetHeartsNum()
        {
            return targetHeartsNum;
        }

        public DateTime GetEnergyUseTime()
        {
            return DateTime.MinValue;
        }

        public DateTime GetInfiniteEnergyTime()
        {
            return DateTime.MinValue;
        }

        public string GetInfiniteEnergyPrice()
        {
            return string.Empty;
        }

        public UInt32 GetInitialHardCurrencyNum()
        {
            return initialHardCurrencyNum;
        }

        public UInt32 GetTargetHardCurrencyNum()
        {
            return targetHardCurrencyNum;
        }

        /// <summary>
        /// Needs levelIndexToPosition assigned. Returns null if initialLevelIndex is outside the
        /// child point list.
        /// </summary>
        public Transform GetInitialPlayerMarkerPos()
        {
            return levelIndexToPosition.GetLevelPointTransform(initialLevelIndex);
        }

        /// <summary>
        /// Same lookup for targetLevelIndex, with the same null result when it is out of range.
        /// </summary>
        public Transform GetTargetPlayerMarkerPos()
        {
            return levelIndexToPosition.GetLevelPointTransform(targetLevelIndex);
        }

        public Sprite GetPlayerUserpicSprite()
        {
            return playerUserpicImage;
        }

        /// <summary>
        /// Uses the local machine clock rather than any server time.
        /// </summary>
        public DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        public string GetPlayerName()
        {
            return string.Empty;
        }

        /// <summary>
        /// The callback is not stored, so it is never invoked.
        /// </summary>
        public void AddUpdateCallback(Action callback)
        {
            return;
        }

        public void RemoveUpdateCallback(Action callback)
        {
            return;
        }

        public float GetMapProgression()
        {
            return 0;
        }
    }
}
