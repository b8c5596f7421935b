/*
 * Scales shot power by racket power level, with a multiplier that runs from 1.0 at VeryLow to 1.5
 * at VeryHigh in steps of 0.125.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class RacketPower
    {
        const float WEAKEST_POWER_MULTIPLIER        = 1.0f;
        const float STRONGEST_POWER_MULTIPLIER      = 1.5f; 
        
        public static float AffectPower(float originalPower, RacketStatLevels powerLevel)
        {
            float lerpValue = 1; 

            switch(powerLevel)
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
                    lerpValue = 0.75f;
                    break;
                case RacketStatLevels.VeryHigh:
                    lerpValue = 1;
                    break;
                default:
    				Debug.LogError("Unknown racket power level: " + powerLevel.ToString());
                    break;
            }

            // High gives Lerp(1, 1.5, 0.75) = 1.375, so power 10 becomes 13.75. An unknown level
            // logs an error and keeps lerpValue 1, the strongest multiplier.
            float buffMultiplier = Mathf.Lerp(WEAKEST_POWER_MULTIPLIER, STRONGEST_POWER_MULTIPLIER,  lerpValue);

            return originalPower * buffMultiplier;
        }
    }
}
