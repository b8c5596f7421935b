/*
 * Adds random sideways error to a shot target according to racket accuracy, with a noise ceiling
 * that falls linearly from 0.75 at VeryLow to 0 at VeryHigh. Only x changes, and only in the
 * positive direction.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class RacketAccuracy
    {
        const float MIN_NOISE = 0;
        const float MAX_NOISE = 0.75f;

        /// <summary>
        /// The static buffer is shared across calls, but the returned Vector3 is a struct copy, so
        /// a later call does not change a value already returned.
        /// </summary>
        static Vector3 newTargetPos = Vector3.zero;
        public static Vector3 AffectTargetPos(Vector3 originalTargetPos, RacketStatLevels accuracyLevel)
        {
            float lerpValue = 1.0f;

            switch (accuracyLevel)
            {
                case RacketStatLevels.VeryLow:
                    lerpValue = 0;
                    break;
                case RacketStatLevels.Low:
                    lerpValue = 0.25f;
                    break;
                case RacketStatLevels.Medium:
                    lerpValue = 0.5f;
                    break;
                case RacketStatLevels.High:
                    lerpValue = MAX_NOISE;
                    break;
                case RacketStatLevels.VeryHigh:
                    lerpValue = 1;
                    break;
                default:
                    Debug.LogError("Unknown racket accuracy level: " + accuracyLevel.ToString());
                    break;
            }

            // Medium gives lerpValue 0.5 and a ceiling of Lerp(0.75, 0, 0.5) = 0.375, so x shifts
            // by 0 to 0.375. High uses 0.75 (MAX_NOISE) as its lerpValue, for a ceiling of 0.1875.
            // Unknown levels keep lerpValue 1 and add no noise.
            float maxNoiseAffectedByAccuracy = Mathf.Lerp(MAX_NOISE, MIN_NOISE, lerpValue);
            float noise = Random.Range(MIN_NOISE, maxNoiseAffectedByAccuracy);

            newTargetPos.Set(originalTargetPos.x + noise, originalTargetPos.y, originalTargetPos.z);

            return newTargetPos;
        }
    }
}
