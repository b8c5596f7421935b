/*
 * Sells a promotional token pack through an in-app purchase and counts down to the pack's end day.
 * Init stores the pack and product, fills the amount, background and prices, and sets ready.
 * Setting ready turns on the countdown in Update. Buying shows a loading popup. On the purchase
 * manager's success event, every item in the purchased package is added locally and the popup
 * closes. On failure the loading popup is hidden and an error is shown unless the user cancelled.
 * The close button, back press and purchase success all end in HidePopup, which pops the back
 * action pushed in Awake.
 */
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class MinigameTokensPopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private MenuSlider slider;
		[SerializeField]
		private Button closeButton;

		[SerializeField]
		private Image background;

		[SerializeField]
		private LocalizationParamsManager tokenAmountParam;

		[SerializeField]
		private Text price;
		[SerializeField]
		private Text originalPrice;

		[SerializeField]
		private TextMeshProUGUI countdown;
		
		[SerializeField]
		private Button button;

		#endregion

		#region Fields

		PromotionPackData pack;
		Product product;
		
		bool ready;

		#endregion

		#region Unity Methods

		void Awake()
		{
			BackButtonManager.Instance.AddSubBackAction(ClosePopup, true);
		}

		void OnEnable()
		{
			if (closeButton)
			{
				closeButton.onClick.AddListener(ClosePopup);
			}
			if (button)
			{
				button.onClick.AddListener(BuyPack);
			}

			// Purchase events are only subscribed when a purchase manager exists. Without one,
			// BuyPack's call to it would still run.
			if (UserDataManager.Instance.InAppPurchaseManager != null)
			{
				UserDataManager.Instance.InAppPurchaseManager.OnItemPurchased += PurchasedTokenPack;
				UserDataManager.Instance.InAppPurchaseManager.OnItemPurchaseFailed += PurchaseFailed;
			}
		}

		void OnDisable()
		{
			if (closeButton)
			{
				closeButton.onClick.RemoveListener(ClosePopup);
			}
			if (button)
			{
				button.onClick.RemoveListener(BuyPack);
			}

			if (UserDataManager.Instance.InAppPurchaseManager != null)
			{
				UserDataManager.Instance.InAppPurchaseManager.OnItemPurchased -= PurchasedTokenPack;
				UserDataManager.Instance.InAppPurchaseManager.OnItemPurchaseFailed -= PurchaseFailed;
			}
		}

		void Update()
		{
			if (ready)
			{
				if (countdown && pack != null)
				{
					DateTime now = UserDataManager.Instance.GetCurrentTime();

					// Days from today to the pack's end weekday, wrapped into the week, with days
					// counted as in DayOfWeek where Sunday is 0. Example: EndDay 5 on a Wednesday
					// (3) gives (5 - 3 + 7) % 7 = 2. If EndDay equals today, the result is 0.
					int daysLeft = ((pack.EndDay - (int)now.DayOfWeek + 7) % 7);

					// Midnight at the start of the day after the end day. For the Wednesday
					// example, AddDays(3).Date is Saturday 00:00, so the offer lasts through
					// Friday.
					DateTime endTime = now.AddDays(daysLeft + 1).Date;

					TimeSpan timer = endTime - now;

					// Once the span goes negative, the countdown stops updating and the buy button
					// is disabled. The ready flag stays false until Init runs again.
					if (timer.TotalSeconds < 0)
					{
						Debug.Log("Token pack ended");

						ready = false;

						if (button)
						{
							button.interactable = false;
						}

						return;
					}

					// The localized format receives days, hours, minutes and seconds as arguments
					// 0 to 3.
					countdown.text = string.Format(ScriptLocalization.LEADERBOARDS_TIME_LEFT, timer.Days, timer.Hours, timer.Minutes, timer.Seconds);
				}
			}
		}
		#endregion

		#region Other Methods

		private void ClosePopup()
		{
			MasterAudioHelper.PlayButtonSound();
			HidePopup();
		}

		public void Init(PromotionPackData pack, Product product)
		{
			this.pack = pack;
			this.product = product;

			slider.HideInstantly();
			slider.Show();

			if (pack.Content.AddedValue.Count > 0 && tokenAmountParam)
			{
				tokenAmountParam.SetParameterValue("AMOUNT", pack.Content.AddedValue.First().Quantity.ToString("N0"), true);
			}

			if (UserDataManager.Instance.ResourcesManager.PromotionalPopupsBundle != null)
			{
				Sprite bg = null;
				bg = UserDataManager.Instance.ResourcesManager.PromotionalPopupsBundle.LoadAsset<Sprite>(pack.Label);
				
				if (bg != null)
				{
					background.sprite = bg;
				}
				else
				{
					Debug.LogErrorFormat("No pack icon with name {0} found in the asset bundle", pack.Label);
				}
			}

			price.text = product.metadata.localizedPriceString;
			// The pre-discount price is the localized price times the multiplier, rounded to a
			// whole number. For example 4.99 times 2 is 9.98, which shows as 10.
			originalPrice.text = Mathf.RoundToInt((float)product.metadata.localizedPrice * pack.PriceMultiplier).ToString();

			ready = true;
		}

		private void BuyPack()
		{
			MasterAudioHelper.PlayButtonSound();

			PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);
			UserDataManager.Instance.InAppPurchaseManager.BuyProductID(product.definition.id);
		}

		/// <summary>
		/// Grants come from the package passed by the event, not from the stored pack. The handler
		/// fires for any purchase that completes while this popup is enabled.
		/// </summary>
		private void PurchasedTokenPack(IAPPackage package)
		{
			foreach (AddedValue added in package.Content.AddedValue)
			{
				UserDataManager.Instance.InventoryManager.AddLocalItem(added.ItemLabel, added.Quantity);
			}

			PopupManager.Instance.HideLoadingPopup();
			HidePopup();
		}
		
		private void PurchaseFailed(string failureReason)
		{
			PopupManager.Instance.HideLoadingPopup();

			// Cancellation is detected by comparing against the enum's name. A cancel only hides
			// the loading popup and leaves this one open.
			if (failureReason != PurchaseFailureReason.UserCancelled.ToString())
			{
				PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, failureReason, ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, null);
			}
		}

		private void HidePopup()
		{
			BackButtonManager.Instance.RemoveLastAction();
			if (slider)
			{
				slider.Hide(DestroyPopup);
			}
			else
			{
				DestroyPopup();
			}
		}
		#endregion
	}
}
