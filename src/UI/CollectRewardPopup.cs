/*
 * Presents one reward, given as an item label and an amount, and grants it according to
 * CollectRewardType when the player collects it. Init fills the texts and icon. Start slides the
 * panel in, spins the rays and wires the collect button. For LocalAndBelvinia the grant is
 * asynchronous behind a loading popup. On failure it opens a message popup whose retry button
 * calls CollectReward again. The caller's callback runs only after the slide-out finishes, just
 * before the popup is destroyed.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class CollectRewardPopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private TextMeshProUGUI message;
		[SerializeField]
		private TextMeshProUGUI rewardAmount;
		[SerializeField]
		private Image rewardIcon;
		[SerializeField]
		private TextMeshProUGUI currencyName;

		[SerializeField]
		private Transform rays;

		[SerializeField]
		private Button collectButton;

		[SerializeField]
		private MenuSlider slider;

		#endregion

		#region Fields

		private KeyValuePair<string, uint> rewardItem;
		private Action collectedReward;
		private CollectRewardType rewardType;

		#endregion

		#region Unity Methods

		void Awake()
		{
		}

		private void Start()
		{
			slider.HideInstantly();
			slider.Show();
			// Rotates the rays by -90 degrees every 6 seconds. The -1 loop count repeats forever,
			// and Incremental adds each turn onto the last, so the spin never snaps back.
			rays.DOLocalRotate(new Vector3(0.0f, 0.0f, -90.0f), 6, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);

			if (collectButton)
			{
				collectButton.onClick.AddListener(CollectReward);
			}
		}

		void OnDestroy()
		{
			if (collectButton)
			{
				collectButton.onClick.RemoveListener(CollectReward);
			}
		}

		#endregion

		#region Other Methods

		public void Init(KeyValuePair<string, uint> reward, string message, CollectRewardType rewardType, Action callback)
		{
			this.message.text = message;
			rewardItem = reward;
			// Subscribed with +=, so every Init call adds another callback, and all of them run on
			// close.
			collectedReward += callback;
			this.rewardType = rewardType;

			Sprite currencyIcon;
			// Tries a big currency icon, then a gacha bag icon, then a racket icon, and the first
			// lookup that succeeds wins. If none match, the prefab's sprite stays.
			if (CurrencyHelper.GetCurrencyIcon(rewardItem.Key, CurrencyHelper.CurrencyIconSize.Big, out currencyIcon)
			    || GachaBagData.GetBagSmallIcon(rewardItem.Key, out currencyIcon)
			    || RacketHelper.GetRacketIcon(rewardItem.Key, out currencyIcon))
			{
				rewardIcon.sprite = currencyIcon;
			}
			currencyName.text = ScriptLocalization.Get(rewardItem.Key);

			PopupManager.Instance.ShowConfetti();

			// N0 adds group separators and no decimals, for example 12500 becomes "12,500" in an
			// English culture.
			rewardAmount.text = rewardItem.Value.ToString("N0");

			// Pushes a back action with no handler; ClosePopup's RemoveLastAction pops it again.
			BackButtonManager.Instance.AddSubBackAction(null, true);
		}

		private void CollectReward()
		{
			MasterAudio.PlaySoundAndForget("CollectReward");
			// Leaderboard closes without granting anything here. A type not listed does nothing,
			// and the popup stays open.
			switch(rewardType)
			{
				case CollectRewardType.Local:
					UserDataManager.Instance.InventoryManager.AddLocalItem(rewardItem);
					ClosePopup();
					break;
				case CollectRewardType.LocalAndBelvinia:
					PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);
					UserDataManager.Instance.InventoryManager.AddItem(rewardItem, ReceivedReward, FailedReceiveReward);
					break;
				case CollectRewardType.Leaderboard:
					ClosePopup();
					break;
			}
		}
		
		private void ReceivedReward()
		{
			PopupManager.Instance.HideLoadingPopup();
			ClosePopup();
		}

		private void FailedReceiveReward(Exception exception)
		{
			PopupManager.Instance.HideLoadingPopup();
			// The retry button calls CollectReward again, which replays the sound and shows the
			// loading popup again. This popup stays open underneath the whole time.
			PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, CollectReward);
		}

		private void ClosePopup()
		{
			BackButtonManager.Instance.RemoveLastAction();

			slider.Hide(() => {
				                 if (collectedReward != null)
				                 {
					                 collectedReward();
				                 }

				                 DestroyPopup();
			                 });
		}

		#endregion
	}
}
