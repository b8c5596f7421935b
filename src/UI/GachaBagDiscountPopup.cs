/*
 * Popup offering a gacha bag at a discount. Init fills in the bag icon, the original price and the
 * price after the configured discount, and registers a back action. Buying first checks the
 * balance of the price's currency. With enough funds, the discounted amount is removed and, on
 * success, the bag is added, followed by achievements and a profile update. With too few funds,
 * the player is sent to the shop's cash or gold menu. A successful add runs the caller's callback
 * and slides the popup out.
 */
using Selrolor.Belvinia.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class GachaBagDiscountPopup : BasePopup
	{
        #region Fields
        [SerializeField]
		private Button closeButton = null;

		[SerializeField]
		private Button buyButton;

		[SerializeField]
		private Image bagIcon;

		[SerializeField]
		private TMPro.TextMeshProUGUI initialPrice = null;

		[SerializeField]
		private TMPro.TextMeshProUGUI finalPrice = null;

		[SerializeField]
		private Image[] currencyIcons = null;

		[SerializeField]
		private I2.Loc.LocalizationParamsManager discountParams = null;

		[SerializeField]
		private MenuSlider slider = null;

		private GachaBagData bag = null;

		private Action callback = null;

		private uint discountedPrice = 0;
        #endregion

        #region Constructors and finalizers
        private void Awake()
        {
		}
		#endregion

		#region Unity methods
		private void OnEnable()
		{
			if (closeButton)
			{
				closeButton.onClick.AddListener(ClosePopup);
			}

			if (buyButton)
			{
				buyButton.onClick.AddListener(BuyBag);
			}
		}

		private void OnDisable()
		{
			if (closeButton)
			{
				closeButton.onClick.RemoveListener(ClosePopup);
			}

			if (buyButton)
			{
				buyButton.onClick.RemoveListener(BuyBag);
			}
		}
		#endregion

		public void Init(GachaBagData bag, Action callback = null)
		{
			// HideInstantly before Show resets the slider so it animates in from hidden.
			slider.HideInstantly();
			slider.Show();

			this.bag = bag;
			this.callback = callback;

			Sprite bagSprite = bag.BagSmallSprite;

			if (bagSprite != null)
			{
				bagIcon.sprite = bagSprite;
			}

			IList<Price> prices = bag.Content.Price;
			if (prices.Count > 0)
			{
				Price price = prices[0];
				// Only a first price with a single currency is shown; other cases leave the prefab
				// texts as they are and discountedPrice at 0.
				if (price.Count == 1)
				{
					uint value = price.First().Value;

					initialPrice.text = value.ToString("N0");

					float gachaBagDiscount = UserDataManager.Instance.SettingsManager.GetGachaBagDiscount();
					discountParams.SetParameterValue("DISCOUNT", ((int)(gachaBagDiscount * 100)).ToString());

					// Example: price 1000 with discount 0.25 shows 25 percent, subtracts
					// RoundToInt(250) and leaves 750.
					value -= (uint)Mathf.RoundToInt(value * gachaBagDiscount);

					discountedPrice = value;

					finalPrice.text = value.ToString("N0");

					Sprite sprite;
					// The currency icons are set only if a small icon exists for this currency.
					if (CurrencyHelper.GetCurrencyIcon(price.First().Key, CurrencyHelper.CurrencyIconSize.Small, out sprite))
					{
						foreach (Image icon in currencyIcons)
						{
							icon.sprite = sprite;
						}
					}
				}
			}

            BackButtonManager.Instance.AddSubBackAction(HidePopup);
        }

		#region Private methods
		private void BuyBag()
		{
			MasterAudioHelper.PlayButtonSound();

			// Same single-currency rule as Init, so the price checked matches the one shown.
			if (bag.Content.Price[0].Count != 1) return;
			var pair = bag.Content.Price[0].First();

			if (UserDataManager.Instance.InventoryManager.GetItemQuantity(pair.Key) >= discountedPrice)
			{
				PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);
				// Only the discounted amount is removed; BagBought or BagBuyFail runs when the
				// request completes.
				UserDataManager.Instance.InventoryManager.RemoveItem(new KeyValuePair<string, uint>(pair.Key, discountedPrice), BagBought, BagBuyFail);
			}
			else
			{
                // Static flag set before leaving; a currency that is neither soft nor hard sets it
                // and loads nothing.
                GachaBagSceneController.showPopup = true;

				if (pair.Key == CurrencyHelper.SoftCurrency)
				{
					ShopSceneController.InitialMenu = ShopSceneMenu.Cash;
					WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
				}
				else if (pair.Key == CurrencyHelper.HardCurrency)
				{
					ShopSceneController.InitialMenu = ShopSceneMenu.Gold;
					WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
				}
			}
		}

		private void BagBought()
		{
			// AddBag only starts the add, so the achievements and profile update below run without
			// waiting for BagAdded.
			AddBag();

            switch (bag.Label)
            {
                case "StandardBag":
                    UserDataManager.Instance.AchievementManager.UnlockAchievement(WelnoNexAchievementTypes.BuyStandardBagDiscount);
                    break;
                case "PremiumBag":
                    UserDataManager.Instance.AchievementManager.UnlockAchievement(WelnoNexAchievementTypes.BuyPremiumBagDiscount);
                    break;
                case "VIPBag":
                    UserDataManager.Instance.AchievementManager.UnlockAchievement(WelnoNexAchievementTypes.BuyVIPBagDiscount);
                    break;
            }

            UserDataManager.Instance.ProfileManager.UserProfile.NotifyProfileUpdate();
        }

		private void BagBuyFail(Exception exception)
		{
			PopupManager.Instance.HideLoadingPopup();
			// The error shows with a continue button and no retry action.
			PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, exception.Message, I2.Loc.ScriptLocalization.CONTINUE, PopupManager.PopupPriority.High, null);
		}

		private void AddBag()
		{
			UserDataManager.Instance.InventoryManager.AddItem(bag.Label, 1, BagAdded, BagAddFail);
		}

		private void BagAdded()
		{
			if (callback != null)
			{
				callback();
			}

			ClosePopup();
		}

		private void BagAddFail(Exception exception)
		{
			// Retry only calls AddBag again; the currency removal is not repeated.
			PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, exception.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.High, AddBag);
		}

		private void ClosePopup()
		{
			MasterAudioHelper.PlayButtonSound();

			// Removes the back action registered in Init before hiding.
			BackButtonManager.Instance.RemoveLastAction();
			HidePopup();
		}

		private void HidePopup()
		{
			slider.Hide(DestroyPopup);
		}
		#endregion
	}
}
