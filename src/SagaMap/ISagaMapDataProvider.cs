/*
 * The contract the saga map UI reads its values from, grouped as levels and pictures, stars,
 * hearts and infinite energy, hard currency, the player marker and identity, and time and overall
 * progress. Implementers supply both the starting and the animated-to value wherever the UI moves
 * from one to the other.
 */
using System;
using UnityEngine;
using Selrolor.WelnoNex.SagaMap.DataStructures;

namespace Selrolor.WelnoNex.SagaMap
{
    /// <summary>
    /// What the saga map's UI reads: "current" values are shown at load, "target" values are animated to.
    /// </summary>
    public interface ISagaMapDataProvider
    {
        LevelInfo GetLevelInfo(int levelIndex);
        PictureInfo GetPictureInfo(string pictureId);

        int GetCurrentStarsNum();
        int GetTargetStarsNum();
        int GetMaxStarsNum();

        bool GetInfiniteHeartsState();
        int GetCurrentHeartsNum();
        int GetTargetHeartsNum();
        DateTime GetEnergyUseTime();
        DateTime GetInfiniteEnergyTime();
        string GetInfiniteEnergyPrice();

        uint GetInitialHardCurrencyNum();
        uint GetTargetHardCurrencyNum();

        Transform GetInitialPlayerMarkerPos();
        Transform GetTargetPlayerMarkerPos();
        Sprite GetPlayerUserpicSprite();
        string GetPlayerName();

        DateTime GetCurrentTime();
        float GetMapProgression();

        /// <summary>
        /// The UI registers here to be told when provider values change; the same delegate is
        /// passed to RemoveUpdateCallback to stop listening.
        /// </summary>
        void AddUpdateCallback(Action callback);
        void RemoveUpdateCallback(Action callback);
    }
}
