/*
 * Charges saga map energy during solo games. While enabled in solo mode, it listens to DeltaScore.
 * For each score change not flagged as local, it calls UseSagaMapEnergy on the current user
 * profile, if one exists.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap
{
    public class SagaEnergyController : MonoBehaviour
    {
        private void OnEnable()
        {
            if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
            {
                GameEventsHub.DeltaScore += OnDeltaScore;
            }
        }

        private void OnDisable()
        {
            if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
            {
                GameEventsHub.DeltaScore -= OnDeltaScore;
            }
        }

        private void OnDeltaScore(bool isLocal, bool match, bool game, bool point)
        {
            // The match, game and point flags play no part in this decision.
            if (!isLocal)
            {
                if (UserDataManager.Instance.ProfileManager.UserProfile != null)
                {
                    UserDataManager.Instance.ProfileManager.UserProfile.UseSagaMapEnergy();
                }
            }
        }
    }
}
