/*
 * Shows one shop bag and lets the player buy it or open it. Init fills the name, description,
 * background and single-currency price. RefreshState then shows either the price and buy button or
 * the open button, depending on whether the inventory already holds the bag. Buying checks the
 * currency balance, shows a loading popup, and opens the bag at once on success; on a shortfall it
 * jumps to the shop for the matching currency. Opening hands the bag to GachaBagSceneController
 * through a static and loads the gacha bag scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Selrolor.Belvinia.Entities;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Exceptions;
using I2.Loc;

namespace Selrolor.WelnoNex.UI
{
    public class BagShopItem : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI bagName;
        [SerializeField] TextMeshProUGUI bagDescription;
        [SerializeField] Image currencyIcon;
        [SerializeField] TextMeshProUGUI currencyValue;
        [SerializeField] GameObject priceObject;
        [SerializeField] Image background;
        [SerializeField] Button buyButton;
        [SerializeField] Button openButton;

        GachaBagData bagItem;
        /// <summary>
        /// Set only at the end of Init, because an instantiated item is enabled before Init runs;
        /// without the flag, OnEnable would refresh with no bag assigned.
        /// </summary>
        bool initialized = false;

        void Awake()
        {
        }

        void OnEnable()
        {
            buyButton.onClick.AddListener(BuyBag);
            openButton.onClick.AddListener(OpenBag);

            if (initialized)
            {
                RefreshState();
            }
        }

        void OnDisable()
        {
            buyButton.onClick.RemoveListener(BuyBag);
            openButton.onClick.RemoveListener(OpenBag);
        }

        public void Init(GachaBagData bag)
        {
            bagItem = bag;

            bagName.text = bag.LocalizedName;
            bagDescription.text = bag.LocalizedDescription;

            Sprite itemIcon = bag.BagSprite;

            if (itemIcon != null)
            {
                background.sprite = itemIcon;
            }
            else
            {
                Debug.LogError("No bag icon with name: " + bag.Content.Name);
            }

            IList<Price> prices = bag.Content.Price;

            if (prices.Count > 0)
            {
                Price price = prices[0];

                // A price holds currency and amount pairs, and exactly one pair is required;
                // otherwise an error is logged and the price text and icon are left as they are.
                if (price.Count == 1)
                {
                    // N0 formats with group separators and no decimals; for example, 12500 shows
                    // as 12,500 in an English-style culture.
                    currencyValue.text = price.First().Value.ToString("N0");

                    Sprite icon;
                    if (CurrencyHelper.GetCurrencyIcon(price.First().Key, CurrencyHelper.CurrencyIconSize.Small, out icon))
                    {
                        currencyIcon.sprite = icon;
                    }
                    else
                    {
                        Debug.LogError("No currency icon found");
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Prices defined incorrectly for bag:{0}. " +
                    "There should be only one currency", bag.Label);
                }
            }
            else
            {
                Debug.LogError("No price defined for bag: " + bag.Label);
            }

            RefreshState();

            initialized = true;
        }

        void RefreshState()
        {
            // Any positive quantity of the bag's label counts as owned, so the bag is offered for
            // opening instead of sale.
            if (UserDataManager.Instance.InventoryManager.GetItemQuantity(bagItem.Label) > 0)
            {
                priceObject.SetActive(false);
                buyButton.gameObject.SetActive(false);
                openButton.gameObject.SetActive(true);
            }
            else
            {
                priceObject.SetActive(true);
                buyButton.gameObject.SetActive(true);
                openButton.gameObject.SetActive(false);
            }
        }

        void BuyBag()
        {
            MasterAudioHelper.PlayButtonSound();
            KeyValuePair<string, uint> price = bagItem.Content.Price[0].First();

            // The currency balance is read as an inventory item keyed by the currency label; for
            // example, a price of 500 against a balance of 499 falls through to the shop
            // redirects. A currency that is neither soft nor hard has no redirect, so a shortfall
            // in it does nothing.
            if (UserDataManager.Instance.InventoryManager.GetItemQuantity(price.Key) >= price.Value)
            {
                PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
                UserDataManager.Instance.InventoryManager.BuyItem(bagItem.Item, BagBought, BagBuyFail);
            }
            else if (price.Key == CurrencyHelper.SoftCurrency)
            {
                ShopSceneController.Instance.GoToCashShopInstantly();
            }
            else if (price.Key == CurrencyHelper.HardCurrency)
            {
                ShopSceneController.Instance.GoToGoldShopInstantly();
            }
        }

        void BagBought()
        {
            PopupManager.Instance.HideLoadingPopup();
            // A successful purchase goes straight into opening, so the gacha scene loads without
            // the item returning to its buy state.
            OpenBag();
        }

        void BagBuyFail(Exception exception)
        {
            PopupManager.Instance.HideLoadingPopup();
            // The exception's message is shown as the error text, and the item keeps its current
            // buy state.
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.CONTINUE);
        }

        void OpenBag()
        {
            MasterAudioHelper.PlayButtonSound();
            GachaBagSceneController.Bag = bagItem;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameGachaBagScene);
        }
    }
}
