/*
 * Drives the clothes page of the customization screen: three tabs, bound to enum values 3, 4 and
 * 5, each load one item category and show a notification badge. TabbedWindow calls SwitchedTab
 * once during InitTabbedWindow and again on each tab click, and Show reloads the current tab, so
 * every path goes through LoadClothesCategory. Each badge comes from a scan of that category's
 * items for pending ones, and the section badge is lit when any of the three tabs has one.
 */
using Selrolor.WelnoNex.Entities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class CustomizationClothesSection : CustomizationSection
    {
        /// <summary>
        /// Enum.GetValues sorts these, so tabs[0] is Shirts (3), tabs[1] Trousers (4) and tabs[2]
        /// Shoes (5); the tab array must be laid out in that order.
        /// </summary>
        enum ClothesSubsections
        {
            Shirts = 3,
            Trousers = 4,
            Shoes = 5
        }

        void Start()
        {
            // One tab per subsection is required; on a mismatch no tab is wired and the window
            // stays uninitialized.
            if (Enum.GetNames(typeof(ClothesSubsections)).Length != tabs.Length)
            {
                Debug.LogError("Style tabs not setup properly");
                return;
            }

            InitTabbedWindow(typeof(ClothesSubsections), (int)ClothesSubsections.Shirts);
        }

        public override void Show()
        {
            base.Show();

            // Before Start runs CurrentTab is still 0, which matches no subsection, so only the
            // badges are refreshed.
            LoadClothesCategory(CurrentTab);
        }

        protected override void SwitchedTab(int number, Color tabColor)
        {
            LoadClothesCategory(number);
        }

        /// <summary>
        /// The enum name is the category string passed to LoadCategory, e.g. Shoes gives "Shoes". A
        /// value outside the enum skips the switch and only refreshes badges.
        /// </summary>
        private void LoadClothesCategory(int category)
        {
            ClothesSubsections subsection = (ClothesSubsections)category;
            switch (subsection)
            {
                case ClothesSubsections.Shirts:
                    LoadCategory(ClothesSubsections.Shirts.ToString(), true, true);
                    UpdateShirtsNotification(IsShirtsPending());
                    break;
                case ClothesSubsections.Trousers:
                    LoadCategory(ClothesSubsections.Trousers.ToString(), true, true);
                    UpdateTrousersNotification(IsTrousersPending());
                    break;
                case ClothesSubsections.Shoes:
                    LoadCategory(ClothesSubsections.Shoes.ToString(), true, false);
                    UpdateShoesNotification(IsShoesPending());
                    break;
            }

            UpdateClothesNotification();
        }

        /// <summary>
        /// All three checks run once and feed both the section badge, as their OR, and each tab's
        /// own badge.
        /// </summary>
        public void UpdateClothesNotification()
        {
            bool shirtsPending = IsShirtsPending();
            bool trousersPending = IsTrousersPending();
            bool shoesPending = IsShoesPending();

            SetNotificationState(shirtsPending || trousersPending || shoesPending);

            UpdateShirtsNotification(shirtsPending);
            UpdateTrousersNotification(trousersPending);
            UpdateShoesNotification(shoesPending);
        }

        private void UpdateShirtsNotification(bool state)
        {
            tabs[0].GetComponent<CustomizationSubsectionTab>().SetNotificationState(state);
        }

        private void UpdateTrousersNotification(bool state)
        {
            tabs[1].GetComponent<CustomizationSubsectionTab>().SetNotificationState(state);
        }

        private void UpdateShoesNotification(bool state)
        {
            tabs[2].GetComponent<CustomizationSubsectionTab>().SetNotificationState(state);
        }

        /// <summary>
        /// Only items whose Gender matches the profile count, and only through IsPending;
        /// PlayerPrefs flags are not read for shirts. Returns at the first match; an empty list
        /// gives false.
        /// </summary>
        private bool IsShirtsPending()
        {
            bool isMale = UserDataManager.Instance.ProfileManager.UserProfile.isMale;

            List<CustomizationItemData> shirtsItems = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory(CustomizationCategories.Shirts.ToString());

            foreach (var item in shirtsItems)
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
                    if (item.Gender == CustomizationGender.Female && item.IsPending)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same gender-filtered IsPending scan as for shirts, over the Trousers category.
        /// </summary>
        private bool IsTrousersPending()
        {
            bool isMale = UserDataManager.Instance.ProfileManager.UserProfile.isMale;

            List<CustomizationItemData> trousersItems = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory(CustomizationCategories.Trousers.ToString());

            foreach (var item in trousersItems)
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
                    if (item.Gender == CustomizationGender.Female && item.IsPending)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// No gender filter here: any pending shoe, male or female, lights the badge.
        /// </summary>
        private bool IsShoesPending()
        {            
            List<CustomizationItemData> shoesItems = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory(CustomizationCategories.Shoes.ToString());

            foreach (var item in shoesItems)
            {
                if (item.IsPending)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
