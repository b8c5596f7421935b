/*
 * Maps AI difficulty to a hit accuracy from 0 to 0.85 for each game mode; saga mode reuses the PvP
 * table except on early map levels, and tutorial mode always yields zero.
 */
using UnityEngine;
using Selrolor.WelnoNex;

namespace Selrolor.WelnoNex
{
  public class AiAccuracy
  {
    public static float GetAccuracyForPvpMode(AiMode aiMode)
    {
      float accuracy = 0;

      switch(aiMode)
      {
        case AiMode.Easy:
          accuracy = 0.5f;
          break;

        case AiMode.Medium:
          accuracy = 0.75f;
          break;

        case AiMode.Hard:
          accuracy = 0.85f;
          break;

        case AiMode.TutorialEasy:
          accuracy = 0f;
          break;

        // Unlisted modes log an error and return the initial accuracy of 0.
        default:
          Debug.LogError("Unexpected AiMode: " + aiMode);
          break;
      }

      return accuracy;
    }

    public static float GetAccuracyForSagaMode(AiMode aiMode, int sagaMapLevelIndex)
    {
      float accuracy = 0;

      // Saga levels with index below 5 (0 to 4) get accuracy 0 whatever the AiMode; index 5 and
      // above use the PvP value, e.g. Hard gives 0.85.
      if(sagaMapLevelIndex < 5)
      {
        accuracy = 0f;
      }
      else
      {
        accuracy = GetAccuracyForPvpMode(aiMode);
      }
      
      return accuracy;
    }

    public static float GetAccuracyForTutorialMode()
    {
      return 0f;
    }
  }
}
