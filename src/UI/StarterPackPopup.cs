/*
 * Shows a starter pack offer and hands the purchase controls to StarterPackItem, which receives
 * ClosePopup as its completion callback. The popup itself adds the discount label and the close
 * and back handling. Closing plays a sound, pops the back action pushed in Awake and slides out
 * before destroying.
 */
using System;
using DarkTonic.MasterAudio;
using GameAnalyticsSDK;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Services;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class StarterPackPopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private MenuSlider slider;
		[SerializeField]
		private Button closeButton;

		[SerializeField]
		private StarterPackItem starterPackItem;

		[SerializeField]
		private TextMeshProUGUI percentDiscount;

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
		}

		void OnDisable()
		{
			if (closeButton)
			{
				closeButton.onClick.RemoveListener(ClosePopup);
			}
		}
		#endregion

		#region Other Methods

		public void Init(PromotionPackData starterPack, Product product)
		{
			slider.HideInstantly();
			slider.Show();

			if (starterPackItem != null)
			{
				// Skipped when no item is assigned, in which case the popup shows no purchase
				// controls.
				starterPackItem.Init(starterPack, product, ClosePopup);
			}

			if (percentDiscount)
			{
				// The discount is derived from the price multiplier. A multiplier of 2 gives 100 -
				// 50 = 50 and 4 gives 75. A multiplier of 3 gives 66.66667, printed unrounded by
				// the float ToString.
				float percent = 100f - 100f / starterPack.PriceMultiplier;

				percentDiscount.text = String.Format("{0}%", percent.ToString());
			}
		}

		private void ClosePopup()
		{
			MasterAudioHelper.PlayButtonSound();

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
