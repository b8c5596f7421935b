/*
 * Displays one racket in the shop and handles buying or equipping it. Init stores the RacketData
 * and calls RefreshState, which switches every state object off and then turns on those that match
 * the racket's inventory, profile and level. Buying spends currency through the inventory manager,
 * or opens the cash or gold shop when the balance is short. Both buying and equipping write the
 * label to the profile and raise EquippedRacket so the owning list can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Selrolor.Belvinia.Entities;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Selrolor.WelnoNex.UI
{
    public class RacketShopItem : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI racketName;
        [SerializeField]
        private GameObject priceContainer;
        [SerializeField]
        private TextMeshProUGUI price;
        [SerializeField]
        private Image currencyIcon;
        [SerializeField]
        private Image racketIcon;
        [SerializeField]
        private GameObject racketShine;
		[SerializeField]
		private TextMeshProUGUI powerStat;
		[SerializeField]
		private TextMeshProUGUI accuracyStat;
        [SerializeField]
        private Button buyButton;
        [SerializeField]
        private Button ownedButton;
        [SerializeField]
        private GameObject equipped;
        [SerializeField]
        private GameObject unlockableContainer;
        [SerializeField]
        private LocalizationParamsManager unlockLevelParams;
		[SerializeField]
		private GameObject useHint;
		
		/// <summary>
		/// Raised after this racket becomes the equipped one; RacketShopController subscribes to
		/// refresh every item and to show the back button hint.
		/// </summary>
		public Action EquippedRacket;
		
        /// <summary>
        /// Null until Init; RefreshState returns early while it is null.
        /// </summary>
        private RacketData racketItem;

        // Use this for initialization
        private void Start()
        {
            // Listeners are added once here and removed in OnDestroy, so a pooled item keeps the
            // same handlers across Init calls.
            if (buyButton)
            {
                buyButton.onClick.AddListener(BuyRacket);
            }

            if (ownedButton)
            {
                ownedButton.onClick.AddListener(EquipRacket);
            }
        }

        public void Init(RacketData item, bool showUseHint)
        {
            racketItem = item;
            // The object is reactivated first because RacketShopController hides surplus pooled
            // items, and RefreshState may hide it again when the price is unusable.
            gameObject.SetActive(true);

            RefreshState();
			
			if (useHint)
			{
				useHint.SetActive(showUseHint);
			}
        }

        public void RefreshState()
        {
			if (racketItem == null)
			{
				return;
			}

            // Every state is switched off first, so an item reused for a different racket keeps
            // nothing from the previous one.
            SetBuyState(false);
            SetEquippedState(false);
            SetOwnedState(false);
            SetUnlockableState(false);
            SetPriceState(false);

            if (racketName)
            {
                racketName.text = racketItem.LocalizedName;
            }

            if (racketIcon)
            {
                Sprite icon = null;
                
                // The bundle can be absent; then no icon is loaded and the image is hidden.
                if (UserDataManager.Instance.ResourcesManager.CustomizationIconsBundle != null)
                {
                    icon = UserDataManager.Instance.ResourcesManager.CustomizationIconsBundle.LoadAsset<Sprite>(racketItem.Label);
                }
                
                if (icon != null)
                {
                    racketIcon.sprite = icon;
                }
                else
                {
                    racketIcon.gameObject.SetActive(false);
                }
            }

			// Power and accuracy are enum levels shown as localized words rather than numbers.
			if (powerStat)
			{
				powerStat.text = LocalizeStat(racketItem.Power);
			}

			if (accuracyStat)
			{
				accuracyStat.text = LocalizeStat(racketItem.Accuracy);
			}

            if (racketShine)
            {
                racketShine.SetActive(racketItem.Premium);
            }

            // A quantity above zero means owned; equipped is decided by matching the profile's
            // racket label.
            if (UserDataManager.Instance.InventoryManager.GetItemQuantity(racketItem.Label) > 0)
            {
                if (UserDataManager.Instance.ProfileManager.UserProfile.EquippedRacket == racketItem.Label)
                {
                    SetEquippedState(true);
                }
                else
                {
                    SetOwnedState(true);
                }
            }
            else
            {
                if (price)
                {
                    // Only a price with exactly one currency entry is shown; an empty price list
                    // or a multi-currency price hides the whole item.
                    IList<Price> priceItems = racketItem.Content.Price;
                    if (priceItems.Count > 0)
                    {
                        Price priceItem = priceItems[0];
                        if (priceItem.Count == 1)
                        {
                            price.text = priceItem.First().Value.ToString("N0");

                            if (currencyIcon)
                            {
                                Sprite icon;
                                // If the currency has no small icon, the error is logged and the
                                // icon hidden, but the price text still shows.
                                if (CurrencyHelper.GetCurrencyIcon(priceItem.First().Key, CurrencyHelper.CurrencyIconSize.Small, out icon))
                                {
                                    currencyIcon.sprite = icon;
                                }
                                else
                                {
                                    Debug.LogError("No currency icon found");
                                    currencyIcon.gameObject.SetActive(false);
                                }
                            }

                            SetPriceState(true);
                        }
                        else
                        {
                            gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }

                int racketLevelNeeded = racketItem.Level;
                int currentLevel = UserDataManager.Instance.ProfileManager.UserProfile.GetCurrentLevel();
                // Example: a racket needing level 5 with the player at level 4 shows the locked
                // container with LEVEL set to 5 and no buy button; at level 5 or above the buy
                // button appears instead.
                if (racketLevelNeeded <= currentLevel)
                {
                    SetUnlockableState(false);
                    SetBuyState(true);
                }
                else
                {
                    if (unlockLevelParams)
                    {
                        unlockLevelParams.SetParameterValue("LEVEL", racketLevelNeeded.ToString(), true);
                    }
                    SetUnlockableState(true);
                }
            }
        }

        private void OnDestroy()
        {
            if (buyButton)
            {
                buyButton.onClick.RemoveListener(BuyRacket);
            }
						
			if (ownedButton)
			{
				ownedButton.onClick.RemoveListener(EquipRacket);
			}
        }

        private void SetOwnedState(bool state)
        {
            if (ownedButton)
            {
                ownedButton.gameObject.SetActive(state);
            }
        }

        private void SetEquippedState(bool state)
        {
            if (equipped)
            {
                equipped.SetActive(state);
            }
        }

        private void SetBuyState(bool state)
        {
            if (buyButton)
            {
                buyButton.gameObject.SetActive(state);
            }
        }

        private void SetUnlockableState(bool state)
        {
            if (unlockableContainer)
            {
                unlockableContainer.SetActive(state);
            }
        }

        private void SetPriceState(bool state)
        {
            if (priceContainer)
            {
                priceContainer.SetActive(state);
            }
        }

        private void BuyRacket()
        {
            MasterAudioHelper.PlayButtonSound();

            // The first currency of the first price is the one checked here, matching the price
            // RefreshState displays.
            KeyValuePair<string, uint> racketPriceItem = racketItem.Content.Price[0].First();

            // Example: a price of 500 soft currency against a balance of 300 fails the check and
            // opens the cash shop; a hard currency price opens the gold shop instead, and any
            // other currency label does nothing.
            if (UserDataManager.Instance.InventoryManager.GetItemQuantity(racketPriceItem.Key) >= racketPriceItem.Value)
            {
                PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
                // The loading popup is hidden again in RacketBought or RacketBuyFail.
                UserDataManager.Instance.InventoryManager.BuyItem(racketItem.Item, RacketBought, RacketBuyFail);
            }
            else
            {
                if (racketPriceItem.Key == CurrencyHelper.SoftCurrency)
                {
                    ShopSceneController.Instance.GoToCashShopInstantly();
                }
                else if (racketPriceItem.Key == CurrencyHelper.HardCurrency)
                {
                    ShopSceneController.Instance.GoToGoldShopInstantly();
                }
            }
        }

        private void RacketBought()
        {
            // A bought racket is equipped at once, and the EquippedRacket handlers then refresh
            // the other items.
            SetEquippedState(true);
            SetBuyState(false);
            SetEquippedRacket();
            PopupManager.Instance.HideLoadingPopup();
        }

        private void RacketBuyFail(Exception exception)
        {
            PopupManager.Instance.HideLoadingPopup();
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, null);
        }

        /// <summary>
        /// Equipping an owned racket only changes the profile's label; no purchase or currency
        /// check is involved.
        /// </summary>
        private void EquipRacket()
        {
            MasterAudioHelper.PlayButtonSound();
            SetEquippedState(true);
            SetOwnedState(false);
            SetEquippedRacket();
        }

        private void SetEquippedRacket()
        {
            UserDataManager.Instance.ProfileManager.UserProfile.EquippedRacket = racketItem.Label;
            if (EquippedRacket != null)
            {
                EquippedRacket();
            }
        }

		/// <summary>
		/// Maps the stat level to its localized text; unlisted values fall back to the very low
		/// text.
		/// </summary>
		private string LocalizeStat(RacketStatLevels statLevel)
		{
			switch (statLevel)
			{
				case RacketStatLevels.VeryLow:
					return ScriptLocalization.RACKET_STATS_VERY_LOW;
				case RacketStatLevels.Low:
					return ScriptLocalization.RACKET_STATS_LOW;
				case RacketStatLevels.Medium:
					return ScriptLocalization.RACKET_STATS_MEDIUM;
				case RacketStatLevels.High:
					return ScriptLocalization.RACKET_STATS_HIGH;
				case RacketStatLevels.VeryHigh:
					return ScriptLocalization.RACKET_STATS_VERY_HIGH;
				default:
					return ScriptLocalization.RACKET_STATS_VERY_LOW;
			}
		}
    }
}
