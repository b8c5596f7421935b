/*
 * Displays one starter pack offer and runs its purchase. Init reads the pack's contents into a
 * configuration holding at most one racket, one bag and one soft currency amount, fills the texts,
 * images and prices, and marks the item ready so Update starts a countdown to the end of the
 * pack's last weekday. Buying shows a loading popup and asks the purchase manager for the product;
 * the success or failure event hides it. On success the rewards run as a chain: racket popup, then
 * currency popup, then either the bag scene or destruction of this item.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class StarterPackItem : MonoBehaviour
    {
        [SerializeField] private Image background;
        [SerializeField] private Image popupBackground;
        [SerializeField] private TextMeshProUGUI packName;
        [SerializeField] private TextMeshProUGUI racketDescription;
        [SerializeField] private TextMeshProUGUI bagDescription;
        [SerializeField] private TextMeshProUGUI currencyDescription;

        [SerializeField] private TextMeshProUGUI countdown;
        [SerializeField] private Text currencyValue;
        [SerializeField] private Text originalPrice;

        [SerializeField] private Button button;

        /// <summary>
        /// Each Has flag says whether its paired value was filled; the struct starts with all flags
        /// false.
        /// </summary>
        private struct StarterPackItemConfiguration
        {
            public bool HasRacket;
            public RacketData Racket;
            public bool HasSoftCurrency;
            public uint SoftCurrency;
            public bool HasBag;
            public GachaBagData Bag;
        }

        /// <summary>
        /// Stays false until Init finishes, so Update does nothing before the pack data exists.
        /// </summary>
        private bool ready;
        private PromotionPackData packItem;
        private Product product;
        private Action purchaseCallback;
        private StarterPackItemConfiguration packItemConfiguration = new StarterPackItemConfiguration();

        void Awake()
        {
        }

        private void OnEnable()
        {
            button.onClick.AddListener(BuyPack);

            // The purchase events are subscribed only while enabled; OnDisable removes exactly
            // what OnEnable adds.
            UserDataManager.Instance.InAppPurchaseManager.OnItemPurchased += PurchasedStarterPack;
            UserDataManager.Instance.InAppPurchaseManager.OnItemPurchaseFailed += PurchaseFailed;
        }

        private void OnDisable()
        {
            button.onClick.RemoveListener(BuyPack);

            UserDataManager.Instance.InAppPurchaseManager.OnItemPurchased -= PurchasedStarterPack;
            UserDataManager.Instance.InAppPurchaseManager.OnItemPurchaseFailed -= PurchaseFailed;
        }

        void Update()
        {
            if (ready && countdown && packItem != null)
            {
                var now = UserDataManager.Instance.GetCurrentTime();
                // Counts days from today to the pack's EndDay, 0 to 6 when EndDay is a weekday
                // number; adding one and taking the Date gives midnight after that day. Example:
                // EndDay Monday 1 on Saturday 6 at 15:00 gives (1 - 6 + 7) % 7 = 2, so the end is
                // Tuesday 00:00 with 2 days 9 hours left.
                var day = (packItem.EndDay - (int)now.DayOfWeek + 7) % 7;
                var endDate = now.AddDays(day + 1).Date;
                var timeLeft = endDate - now;

                if (timeLeft.TotalSeconds < 0)
                {
                    Debug.Log("Starter pack ended");
                    button.interactable = false;
                    ready = false;
                    return;
                }

                // The localized format receives days, hours, minutes and seconds as arguments 0 to
                // 3.
                countdown.text = string.Format(ScriptLocalization.LEADERBOARDS_TIME_LEFT, timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
            }
        }

        public void Init(PromotionPackData starterPackData, Product product, Action purchaseCallback = null)
        {
            packItem = starterPackData;
            this.product = product;
            this.purchaseCallback = purchaseCallback;

            var rackets = UserDataManager.Instance.ItemManager.GetRackets();
            var bags = UserDataManager.Instance.ItemManager.GetBags();

            // Each content entry fills at most one slot, checked in the order racket, bag, soft
            // currency; once a slot is filled, later entries of that kind are skipped for it.
            foreach (var item in packItem.Content.AddedValue)
            {
                if (!packItemConfiguration.HasRacket)
                {
                    // Matching is by item label against the full racket list; the racket text
                    // shows only its name, with no quantity.
                    var racket = rackets.Find(r => r.Label == item.ItemLabel);
                    if (racket != null)
                    {
                        racketDescription.text = racket.LocalizedName;
                        packItemConfiguration.Racket = racket;
                        packItemConfiguration.HasRacket = true;
                        continue;
                    }
                }

                if (!packItemConfiguration.HasBag)
                {
                    var bag = bags.Find(b => b.Label == item.ItemLabel);
                    if (bag != null)
                    {
                        bagDescription.text = GetItemQuantityText(bag.LocalizedName, item.Quantity);
                        packItemConfiguration.Bag = bag;
                        packItemConfiguration.HasBag = true;
                        continue;
                    }
                }

                if (!packItemConfiguration.HasSoftCurrency && item.ItemLabel == CurrencyHelper.SoftCurrency)
                {
                    // The currency name comes from localizing the item label itself.
                    currencyDescription.text = GetItemQuantityText(ScriptLocalization.Get(item.ItemLabel), item.Quantity);
                    packItemConfiguration.SoftCurrency = item.Quantity;
                    packItemConfiguration.HasSoftCurrency = true;
                    continue;
                }
            }

            packName.text = ScriptLocalization.Get(packItem.Label);

            if (background)
            {
                var sprite = packItem.PackSprite;
                if (sprite != null)
                {
                    background.sprite = sprite;
                }
                else
                {
                    Debug.LogError("No pack icon with name: " + packItem.Label);
                }
                    
            }

            if (popupBackground)
            {
                Sprite sprite = null;

                // The popup background is left unchanged when the promotional bundle is not loaded
                // or lacks a sprite named after the pack label.
                if (UserDataManager.Instance.ResourcesManager.PromotionalPopupsBundle != null)
                {
                    sprite = UserDataManager.Instance.ResourcesManager.PromotionalPopupsBundle.LoadAsset<Sprite>(packItem.Label);
                    if(sprite != null)
                    {
                        popupBackground.sprite = sprite;
                    }
                    else
                    {
                        Debug.LogErrorFormat("No pack icon with name {0} found in the asset bundle", packItem.Label);
                    }
                }
            }

            currencyValue.text = product.metadata.localizedPriceString;
            // The reference price is the store price times PriceMultiplier, rounded to a whole
            // number: 4.99 with multiplier 2 gives 9.98, shown as 10.
            originalPrice.text = Mathf.RoundToInt((float)product.metadata.localizedPrice * packItem.PriceMultiplier).ToString();

            ready = true;
        }

        private void BuyPack()
        {
            MasterAudioHelper.PlayButtonSound();
            // The loading popup stays up until PurchasedStarterPack or PurchaseFailed hides it.
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);
            UserDataManager.Instance.InAppPurchaseManager.BuyProductID(product.definition.id);
        }

        private void PurchasedStarterPack(IAPPackage package)
        {
            if (purchaseCallback != null)
            {
                purchaseCallback();
            }

            // StarterPackController reads this on its next Start to offer the pack with the
            // following Order.
            UserDataManager.Instance.ProfileManager.UserProfile.LastPurchasedStarterPack = packItem.Order;

            PopupManager.Instance.HideLoadingPopup();

            if (packItemConfiguration.HasRacket)
            {
                // The racket is added to the local inventory before its popup appears; closing the
                // popup continues to the currency reward.
                UserDataManager.Instance.InventoryManager.AddLocalItem(packItemConfiguration.Racket.Label, 1);
                PopupManager.Instance.ShowRacketRewardPopup(packItemConfiguration.Racket, false, ScriptLocalization.CONTINUE,
                    PopupManager.PopupPriority.Medium, ShowCurrencyReward);
                UserDataManager.Instance.AchievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.CollectRackets, 1);
            }
            else
            {
                ShowCurrencyReward();
            }
        }

        private void PurchaseFailed(string failureReason)
        {
            PopupManager.Instance.HideLoadingPopup();

            // Cancellation is recognised by comparing the reason string to the enum name, and in
            // that case only the loading popup is closed.
            if (failureReason != PurchaseFailureReason.UserCancelled.ToString())
            {
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, failureReason, ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium);
            }
        }

        private void ShowCurrencyReward()
        {
            if (packItemConfiguration.HasSoftCurrency)
            {
                PopupManager.Instance.ShowCollectRewardPopup(new KeyValuePair<string, uint>(CurrencyHelper.SoftCurrency, packItemConfiguration.SoftCurrency), ScriptLocalization.STARTER_PACK_CONGRATULATIONS,
                    CollectRewardType.Local, PopupManager.PopupPriority.Medium, ShowBagReward);
            }
            else
            {
                ShowBagReward();
            }
        }

        private void ShowBagReward()
        {
            if (packItemConfiguration.HasBag)
            {
                // The chosen bag is handed over through a static field before the bag scene loads;
                // the chain ends there instead of destroying this item.
                GachaBagSceneController.Bag = packItemConfiguration.Bag;
                WelnoNexSceneManager.LoadScene(RGScenes.OutGameGachaBagScene);
            }
            else
            {
                // Without a bag, the offer item removes itself after the last reward.
                Destroy(gameObject);
            }
        }

        private string GetItemQuantityText(string item, uint quantity)
        {
            // N0 adds group separators and no decimals, so 1500 and 'Bag' give '1,500X Bag' under
            // an English culture.
            return string.Format("{0}X {1}", quantity.ToString("N0"), item);
        }
    }
}
