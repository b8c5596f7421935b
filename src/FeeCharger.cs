/*
 * Handles fee-charge requests while the component is enabled. In matchmaking it removes the
 * stadium fee, in soft currency, from the inventory. In any other mode it reports the fee as
 * charged straight away. On success it raises OnFeeCharged. On failure it logs the exception and
 * shows a high-priority error popup.
 */
using System;
using Selrolor.WelnoNex.UI;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class FeeCharger : MonoBehaviour
    {
        private void OnEnable()
        {
            GameEventsHub.ChargeFeeRequest += ChargeFee;
        }


        /// <summary>
        /// Unsubscribing on disable stops the static event from calling into a disabled or
        /// destroyed component.
        /// </summary>
        private void OnDisable()
        {
            GameEventsHub.ChargeFeeRequest -= ChargeFee;
        }
        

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
        /// A failed charge is tried again when the player chooses retry.
        /// </summary>
        private void FailedChargeFee(Exception exception)
        {
            Debug.LogError(exception);
            PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, exception.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.High, ChargeFee);
        }
    }
}
