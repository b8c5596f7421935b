using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class FeeCharger : MonoBehaviour
    {
        private void OnEnable()
        {
            GameEventsHub.ChargeFeeRequest += ChargeFee;
        }


        private void OnDisable()
        {
            GameEventsHub.ChargeFeeRequest -= ChargeFee;
        }
        

        /// <summary>
        /// Only matchmaking games cost soft currency; other modes report the fee as charged
        /// straight away.
        /// </summary>
        private void ChargeFee()
        {
            if (InOutGameExchangeLayer.GameMode == InGameMode.Matchmaking)
            {
                UserDataManager.Instance.InventoryManager.RemoveItem(
                    CurrencyHelper.SoftCurrency,
                    InOutGameExchangeLayer.MatchmakingStadiumFee,
                    ChargedFee,
                    FailedChargeFee);
            }
            else
            {
                GameEventsHub.OnFeeCharged();
            }
        }

        private void ChargedFee()
        {
            GameEventsHub.OnFeeCharged();
        }
        
        /// <summary>
        /// Retries at once with no limit, so a lasting failure keeps logging and retrying.
        /// </summary>
        private void FailedChargeFee(Exception exception)
        {
            Debug.LogError(exception);
            ChargeFee();
        }
    }
}
