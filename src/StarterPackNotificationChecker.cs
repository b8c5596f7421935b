/*
 * Decides whether to show a starter pack offer on the main menu, and schedules local notifications
 * for when an offer opens or is about to close. It looks for the pack whose Order follows the last
 * purchased one and compares today's weekday with that pack's StartDay to EndDay window. Inside
 * the window it fills the menu badge and shows the popup. The static flag then makes every later
 * call return false at once for the rest of the app run.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    using System;
    using System.Collections.Generic;
    using UI;
    using Selrolor.Belvinia;
    using UnityEngine.Purchasing;

    public class StarterPackNotificationChecker : MonoBehaviour
    {
        [SerializeField]
        StarterPackNotification starterPackNotification;

        [SerializeField]
        Transform starterPackPopup;

        /// <summary>
        /// Being static, the flag lasts across reloads of the menu scene; it is set even when the
        /// popup cannot be instantiated.
        /// </summary>
        static bool showedPopup = false;

        void Awake()
        {
            starterPackNotification.gameObject.SetActive(false);
        }

        public bool CheckStarterPacks()
        {
            if (showedPopup)
            {
                return false;
            }
            
            // With no purchase the pack with Order 0 is wanted; after buying Order 2, the next one
            // wanted is Order 3.
            int nextStarterPack = 0;
            if (UserDataManager.Instance.ProfileManager.UserProfile.PurchasedAnyStarterPack())
            {
                nextStarterPack = UserDataManager.Instance.ProfileManager.UserProfile.LastPurchasedStarterPack;
                nextStarterPack++;
            }

            // DayOfWeek runs from Sunday as 0 to Saturday as 6, and StartDay and EndDay are
            // compared against it on that 0 to 6 scale.
            int today = (int) UserDataManager.Instance.GetCurrentTime().DayOfWeek;

            List<PromotionPackData> starterPacks = UserDataManager.Instance.InAppPurchaseManager.GetStarterPacks();
            foreach (PromotionPackData starterPack in starterPacks)
            {
                if (starterPack.Order == nextStarterPack)
                {
                    // Check if current date is between StartDate - EndDate, otherwise schedule notifications and continue
                    DateTime now = UserDataManager.Instance.GetCurrentTime();
                    int start = starterPack.StartDay;
                    int end = starterPack.EndDay;

                    if (end < start)
                    {
                        end += 7;
                    }

                    // With no wrap (for example start 1, end 3) today must lie between start and end;
                    // an unrolled window counts from start onward or up to end % 7.
                    if (end < 7 ? (today >= start && today <= end) : (today >= start || today <= end % 7))
                    {
                        // Example: EndDay 1 with now Saturday 22:00 gives diff (1-6+7)%7 = 2, so
                        // endDateTime is Tuesday 00:00, the end of Monday. The last-call reminder
                        // goes four hours before that, and only if more than four hours remain.
                        int endDayDiff = (starterPack.EndDay - (int) now.DayOfWeek + 7) % 7;
                        DateTime endDateTime = now.AddDays(endDayDiff + 1).Date;
                        if (endDateTime - now > TimeSpan.FromHours(4))
                        {
                            DateTime endNotificationDateTime = endDateTime.AddHours(-4);
                            NotificationManager.CancelScheduledNotification(5);
                            NotificationManager.ScheduleLocalNotification(5,
                                I2.Loc.ScriptLocalization.PROMOTION_PACK_LAST_CALL_NOTIFICATION,
                                endNotificationDateTime);
                        }
                        
                        // Show the starter pack
                        starterPackNotification.Init(starterPack);
                        ShowStarterPackPopup(starterPack);
                        return true;
                    }
                    
                    // Schedule notification otherwise
                    int startDayDiff = (starterPack.StartDay - (int) now.DayOfWeek + 7) % 7;
                    DateTime startDateTime = now.AddDays(startDayDiff).Date;
                    if (startDateTime - now > TimeSpan.FromSeconds(0))
                    {
                        NotificationManager.CancelScheduledNotification(4);
                        NotificationManager.ScheduleLocalNotification(4,
                            I2.Loc.ScriptLocalization.PROMOTION_PACK_AVAILABLE_NOTIFICATION,
                            startDateTime);
                    }
                }
            }

            return false;
        }
        
        private void ShowStarterPackPopup(PromotionPackData starterPack)
        {
            showedPopup = true;
            Product product;
            if (UserDataManager.Instance.InAppPurchaseManager.TryGetProductWithID(starterPack.Content.StoreId, out product) && starterPackPopup && UserDataManager.Instance.ResourcesManager.PromotionalPopupsBundle)
            {
                var instantiatedPopup = PopupManager.Instance.ShowCustomPopup(starterPackPopup, PopupManager.PopupPriority.Medium);
                instantiatedPopup.GetComponent<StarterPackPopup>().Init(starterPack, product);
            }
        }
    }
}
