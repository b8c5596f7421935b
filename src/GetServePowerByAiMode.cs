/*
 * Picks a random serve power for an AI difficulty. Every range starts at 0.5, and the upper bound
 * grows with difficulty: 0.63 for Easy and TutorialEasy, 0.75 for Medium, and 1 for Hard. None or
 * an unlisted mode logs an error and returns 0.5.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class GetServePowerByAiMode
    {
        public static float Do(AiMode aiMode)
        {
            // Fallback for None and unlisted modes.
            float servePower = 0.5f;
            switch (aiMode)
            {
                case AiMode.None:
                    Debug.LogError("Unexpected ai mode: " + aiMode);
                    break;
                case AiMode.Easy:
                case AiMode.TutorialEasy:
                    servePower = UnityEngine.Random.Range(0.5f, 0.63f);
                    break;
                case AiMode.Medium:
                    servePower = UnityEngine.Random.Range(0.5f, 0.75f);
                    break;
                case AiMode.Hard:
                    servePower = UnityEngine.Random.Range(0.5f, 1f);
                    break;
                default:
                    Debug.LogError("Unknown ai mode: " + aiMode);
                    break;
            }
            return servePower;
        }
    }
}
