/*
 * Main menu badge for an active starter pack. Init fills in its name and bag icon, then Update
 * counts down every frame to the end of the pack's EndDay. Pressing the badge opens the shop on
 * its main tab.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using I2.Loc;

namespace Selrolor.WelnoNex.UI
{
    public class StarterPackNotification : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI name;

        [SerializeField]
        private TextMeshProUGUI countdown;

        [SerializeField]
        private Image bagImage;

        [SerializeField]
        private Button button;

        private PromotionPackData starterPack;

        private bool ready;

        void Awake()
        {
        }

        void OnEnable()
        {
            if (button)
            {
                button.onClick.AddListener(GoToShop);
            }
        }

        void OnDisable()
        {
            if (button)
            {
                button.onClick.RemoveListener(GoToShop);
            }
        }

        /// <summary>
        /// Uses the same end time as the checker. Example: EndDay 1 with now Saturday 22:00 gives
        /// Tuesday 00:00, shown as 2 days, 2 hours, 0 minutes and 0 seconds through the localized
        /// format.
        /// </summary>
        void Update()
        {
            if (ready)
            {
                if (countdown && starterPack != null)
                {
                    DateTime now = UserDataManager.Instance.GetCurrentTime();
                    int endDayDiff = (starterPack.EndDay - (int) now.DayOfWeek + 7) % 7;
                    DateTime endDateTime = now.AddDays(endDayDiff + 1).Date;
                    TimeSpan timeLeft = endDateTime - now;
                    if (timeLeft.TotalSeconds < 0)
                    {
                        Debug.Log("Starter pack ended");
                        gameObject.SetActive(false);
                        ready = false;
                    } else
                    {
                        countdown.text = string.Format(ScriptLocalization.LEADERBOARDS_TIME_LEFT, timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
                    }
                }
            }
        }

        public void Init(PromotionPackData starterPack)
        {
            this.starterPack = starterPack;
            
            // Activating the object here is what makes the badge visible, since the checker hides
            // it in Awake.
            gameObject.SetActive(true);
            if (name)
            {
                name.text = ScriptLocalization.Get(starterPack.Label);
            }
            
            if (bagImage != null)
            {
                // Show the first bag
                List<GachaBagData> bags = UserDataManager.Instance.ItemManager.GetBags();
                // The first content item whose label matches a known bag sets the icon, and the
                // loop stops there even if that bag has no sprite.
                foreach (AddedValue item in starterPack.Content.AddedValue)
                {
                    GachaBagData bag = bags.Find(b => b.Label == item.ItemLabel);
                    if (bag != null)
                    {
                        Sprite icon = bag.BagSmallSprite;
                        if (icon != null)
                        {
                            bagImage.sprite = icon;
                        }
                        break;
                    }
                }
            }
            
            // ready is set last, so Update never runs the countdown before the pack is stored.
            ready = true;
        }

        #region Listeners

        void GoToShop()
        {
            ShopSceneController.InitialMenu = ShopSceneMenu.Main;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
        }

        #endregion
    }
}
