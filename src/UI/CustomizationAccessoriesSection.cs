/*
 * Drives the accessories page of the customization screen: two tabs, bound to enum values 6 and 7,
 * load the matching item category and carry notification badges. TabbedWindow calls SwitchedTab
 * once from InitTabbedWindow and again on each tab click, and Show reloads the current tab, so
 * every path goes through LoadWristbandsCategory. Badges come from scans of each category's items,
 * using item pending state and the per-label PlayerPrefs flags that CustomizationItemBase clears
 * when it shows or equips an item.
 */
using Selrolor.WelnoNex.Entities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class CustomizationAccessoriesSection : CustomizationSection
    {
        /// <summary>
        /// These are the integers stored in CurrentTab and TabElement.TabNumber, not array indexes;
        /// Enum.GetValues sorts them, so tabs[0] gets Wristbands (6) and tabs[1] gets Hats (7).
        /// </summary>
        enum AccessoriesSubsections
        {
            Wristbands = 6,
            Hats = 7
        }

        void Start()
        {
            // The tab array must hold exactly one element per subsection; otherwise no tab is
            // wired and the window stays uninitialized.
            if (Enum.GetNames(typeof(AccessoriesSubsections)).Length != tabs.Length)
            {
                Debug.LogError("Style tabs not setup properly");
                return;
            }

            InitTabbedWindow(typeof(AccessoriesSubsections), (int)AccessoriesSubsections.Wristbands);
        }

        public override void Show()
        {
            base.Show();

            // CurrentTab holds an enum value; before Start has run it is still 0, which matches no
            // subsection, so only the badges are refreshed.
            LoadWristbandsCategory(CurrentTab);
        }

        protected override void SwitchedTab(int number, Color tabColor)
        {
            LoadWristbandsCategory(number);
        }

        /// <summary>
        /// The enum name doubles as the category string for LoadCategory, so Hats becomes "Hats".
        /// After the tab's own badge is set, UpdateAccessoriesNotification checks both tabs again
        /// and sets the section badge.
        /// </summary>
        private void LoadWristbandsCategory(int category)
        {
            AccessoriesSubsections subsection = (AccessoriesSubsections)category;
            switch (subsection)
            {
                case AccessoriesSubsections.Wristbands:
                    LoadCategory(AccessoriesSubsections.Wristbands.ToString(), true, false);
                    UpdateWristbandsNotification(IsWristbandsPending());
                    break;
                case AccessoriesSubsections.Hats:
                    LoadCategory(AccessoriesSubsections.Hats.ToString(), true, true);
                    UpdateHatsNotification(IsHatsPending());
                    break;
                default:
                    break;
            }

            UpdateAccessoriesNotification();
        }

        /// <summary>
        /// The section badge is lit when either tab has something pending, and both tab badges are
        /// set from the same two results.
        /// </summary>
        public void UpdateAccessoriesNotification()
        {
            bool wristbandsPending = IsWristbandsPending();
            bool hatsPending = IsHatsPending();

            SetNotificationState(wristbandsPending || hatsPending);

            UpdateWristbandsNotification(wristbandsPending);
            UpdateHatsNotification(hatsPending);
        }

        private void UpdateWristbandsNotification(bool state)
        {
            tabs[0].GetComponent<CustomizationSubsectionTab>().SetNotificationState(state);
        }

        /// <summary>
        /// Returns true at the first wristband whose label has its PlayerPrefs flag set; an empty
        /// category yields false, and gender is not consulted.
        /// </summary>
        private bool IsWristbandsPending()
        {
            List<CustomizationItemData> wristbandsItems = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory(CustomizationCategories.Wristbands.ToString());

            foreach (var item in wristbandsItems)
            {
                if (PlayerPrefsExtras.GetBool(item.Item.Label, false))
                {
                    return true;
                }
            }

            return false;
        }

        private void UpdateHatsNotification(bool state)
        {
            tabs[1].GetComponent<CustomizationSubsectionTab>().SetNotificationState(state);
        }

        /// <summary>
        /// True at the first hat that is pending for the profile's gender, or whose PlayerPrefs
        /// label flag is set whatever its gender; e.g. a pending female hat counts only for a
        /// female profile, while a flagged one counts for either.
        /// </summary>
        private bool IsHatsPending()
        {
            bool isMale = UserDataManager.Instance.ProfileManager.UserProfile.isMale;

            List<CustomizationItemData> hatsItems = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory(CustomizationCategories.Hats.ToString());

            foreach (var item in hatsItems)
            {
                if (isMale)
                {
                    if (item.Gender == CustomizationGender.Male && item.IsPending)
                    {
                        return true;
                    }
                }
                else
                {
                    if(item.Gender == CustomizationGender.Female && item.IsPending)
                    {
                        return true;
                    }
                }

                if(PlayerPrefsExtras.GetBool(item.Item.Label, false))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
