/*
 * Manages two kinds of minigame tokens. The daily normal token is tracked by the profile's
 * last-played time, and premium tokens are inventory items. Consuming a normal token finishes at
 * once. Consuming a premium token starts an inventory removal whose callbacks set
 * consumeOperationEnded and ConsumedTokenSuccessfully. WaitForEndOfConsumeOperation lets a
 * coroutine yield until that flag turns true. BuyTokens starts a store purchase by product id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ArabicSupport;
using I2.Loc;
using System;
using Selrolor.WelnoNex.UI;



namespace Selrolor.WelnoNex.Minigames
{
    public class RacketMinigameTokensProvider
    {
        private static readonly string RACKET_MINIGAME_PREMIUM_TOKEN = "RacketMinigamePremiumToken";
        public static readonly string RACKET_MINIGAME_PREMIUM_IAP = "minigame_token";

        
        public bool consumeOperationEnded = false;
        public bool ConsumedTokenSuccessfully
        {
            get;
            private set;
        }

        /// <summary>
        /// The normal token is free once the last-played date is on or before yesterday's date.
        /// Example: now is the 10th, so yesterday is the 9th; a last play on the 9th at 23:00
        /// passes, a play on the 10th does not. Without a UserDataManager it reports true.
        /// </summary>
        public static bool IsNormalTokenAvailable()
        {
            if (UserDataManager.Instance != null)
            {
                DateTime today = UserDataManager.Instance.GetCurrentTime().AddDays(-1);
                return UserDataManager.Instance.ProfileManager.UserProfile.LastMinigamePlayedTime.Date.CompareTo(today.Date) <= 0;
            }
            return true;
        }

        /// <summary>
        /// Replaces notification 2 with one set for midnight starting tomorrow, the moment
        /// IsNormalTokenAvailable turns true again. It then records the play time. The flags are
        /// set immediately because no async step is involved.
        /// </summary>
        public void ConsumeNormalToken()
        {
            NotificationManager.CancelScheduledNotification(2);
            DateTime now = UserDataManager.Instance.GetCurrentTime();
            now = now.AddDays(1);
            NotificationManager.ScheduleLocalNotification(2, ScriptLocalization.MINIGAME_NOTIFICATION, now.Date);

            UserDataManager.Instance.ProfileManager.UserProfile.LastMinigamePlayedTime = UserDataManager.Instance.GetCurrentTime();
            consumeOperationEnded = true;
            ConsumedTokenSuccessfully = true;
        }

        public bool IsPremiumTokenAvailable()
        {
            return UserDataManager.Instance.InventoryManager.HasItem(RACKET_MINIGAME_PREMIUM_TOKEN) ;
        }

        public uint NumberOfPremiumTokens()
        {
            return UserDataManager.Instance.InventoryManager.GetItemQuantity(RACKET_MINIGAME_PREMIUM_TOKEN);
        }

        public void ConsumePremiumToken()
        {
            // Clears both flags before the removal starts, so a waiting coroutine does not see the
            // result of an earlier consume.
            consumeOperationEnded = false;
            ConsumedTokenSuccessfully = false;
            UserDataManager.Instance.InventoryManager.RemoveItem(
                new KeyValuePair<string, uint>(RACKET_MINIGAME_PREMIUM_TOKEN, 1),
                OnConsumedPremiumToken,
                OnConsumeError
            );
        }

        void OnConsumedPremiumToken()
        {
            consumeOperationEnded = true;
            ConsumedTokenSuccessfully = true;
        }

        /// <summary>
        /// Marks the operation as ended but failed, so waiters stop and can read
        /// ConsumedTokenSuccessfully as false.
        /// </summary>
        void OnConsumeError( Exception ex)
        {
            Debug.LogErrorFormat( "Unable to consume a token! \n{0}", ex );
            consumeOperationEnded = true;
            ConsumedTokenSuccessfully = false;
        }

        /// <summary>
        /// Yields one frame at a time with no timeout. It finishes only after a consume method or
        /// callback sets consumeOperationEnded.
        /// </summary>
        public IEnumerator WaitForEndOfConsumeOperation()
        {
            while (!consumeOperationEnded)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Shows a low-priority loading popup and passes the product id to the purchase manager.
        /// With an empty id it grants one token directly instead.
        /// </summary>
        public void BuyTokens()
        {
            if (!string.IsNullOrEmpty(RACKET_MINIGAME_PREMIUM_IAP))
            {
                PopupManager.Instance.ShowLoadingPopup( PopupManager.PopupPriority.Low );
                UserDataManager.Instance.InAppPurchaseManager.BuyProductID(RACKET_MINIGAME_PREMIUM_IAP);
            }
            else
            {
                DebugAddPremiumToken();
            }
        }

        /// <summary>
        /// Adds one premium token with no success or error callbacks, so the outcome is not
        /// reported back.
        /// </summary>
        public void DebugAddPremiumToken()
        {
            UserDataManager.Instance.InventoryManager.AddItem(
                new KeyValuePair<string, uint>(RACKET_MINIGAME_PREMIUM_TOKEN, 1),
                null,
                null
            );
        }

    }
}
