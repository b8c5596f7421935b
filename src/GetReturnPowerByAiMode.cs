/*
 * Picks a random return power for an AI difficulty. Easy and TutorialEasy draw from 0.25 to 0.75,
 * Medium from 0.4 to 0.75, and Hard from 0.5 to 0.85. None or an unlisted mode logs an error and
 * returns 0.5.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class GetReturnPowerByAiMode
    {
        public static float Do(AiMode aiMode)
        {
            // Fallback for None and unlisted modes, which only log an error.
            float returnPower = 0.5f;
            switch (aiMode)
            {
                case AiMode.None:
                    Debug.LogError("Unexpected ai mode: " + aiMode);
                    break;
                case AiMode.Easy:
                case AiMode.TutorialEasy:
                    returnPower = UnityEngine.Random.Range(0.25f, 0.75f);
                    break;
                case AiMode.Medium:
                    returnPower = UnityEngine.Random.Range(0.4f, 0.75f);
                    break;
                case AiMode.Hard:
                    returnPower = UnityEngine.Random.Range(0.5f, 0.85f);
                    break;
                default:
                    Debug.LogError("Unknown ai mode: " + aiMode);
                    break;
            }
            return returnPower;
        }
    }
}
