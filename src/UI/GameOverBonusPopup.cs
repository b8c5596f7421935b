/*
 * Offers a bonus after a match, unlocked by watching a rewarded ad. On a win the bonus is a double
 * reward; on a loss it recoups the fee shown. The accept button only shows the ad. Only the
 * ad-completed event runs the positive callback and closes the popup. Declining, by button or by
 * back press, runs the negative callback and closes it. The back action is pushed in Awake and
 * popped in ClosePopup.
 */
using System;
using GameAnalyticsSDK;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class GameOverBonusPopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private MenuSlider slider;
		[SerializeField]
		private TextMeshProUGUI text;
		[SerializeField]
		private GameObject winObjects;
		[SerializeField]
		private GameObject loseObjects;
		[SerializeField]
		private TextMeshProUGUI feeText;

		[SerializeField]
		private Button positiveButton;
		[SerializeField]
		private Button negativeButton;

		#endregion

		#region Fields

		private Action negativeCallback;
        private Action positiveCallback;
		
		#endregion

		#region Unity Methods

		void Awake()
		{
			// Registered in Awake, before Init runs, so a back press counts as declining from the
			// moment the popup exists.
			BackButtonManager.Instance.AddSubBackAction(OnNegativeButton, true);
		}

        void OnEnable()
        {
			if (positiveButton)
			{
				positiveButton.onClick.AddListener(OnPositiveButton);
			}
			if (negativeButton)
			{
				negativeButton.onClick.AddListener(OnNegativeButton);
			}

			// This is a static event, so any rewarded ad completed while this popup is enabled
			// counts as accepting the offer.
			AdinCubeRewardedEventManager.OnAdCompleted += OnAdCompleted;
		}

		void OnDisable()
		{
			if (positiveButton)
			{
				positiveButton.onClick.RemoveListener(OnPositiveButton);
			}
			if (negativeButton)
			{
				negativeButton.onClick.RemoveListener(OnNegativeButton);
			}

			AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;
		}

		#endregion

		#region Other Methods

		public void Init(bool win, uint fee, uint price, Action negativeCallback, Action positiveCallback)
		{
			slider.HideInstantly();
			slider.Show();

			GameAnalytics.NewDesignEvent("gameOverBonus:show");

			this.negativeCallback = negativeCallback;
            this.positiveCallback = positiveCallback;
			
			if (winObjects)
			{
				winObjects.SetActive(win);
			}
			if (loseObjects)
			{
				loseObjects.SetActive(!win);
			}

			// The win and lose object groups are toggled opposite each other. The fee text is only
			// filled on a loss.
			if (win)
			{
				if (text)
				{
					text.text = ScriptLocalization.DOUBLE_REWARD;
				}
			}
			else
			{
				if (feeText)
				{
					feeText.text = fee.ToString("N0");
				}
				if (text)
				{
					text.text = ScriptLocalization.RECOUP_FEE;
				}
			}
		}

        private void OnPositiveButton()
        {
			GameAnalytics.NewDesignEvent("gameOverBonus:accept");

			// Showing the ad does not close the popup. If the ad never completes, no callback runs
			// and the popup stays open.
			AdinCube.Rewarded.Show();
		}

		private void OnNegativeButton()
		{
			GameAnalytics.NewDesignEvent("gameOverBonus:decline");

			if (negativeCallback != null)
			{
				negativeCallback();
			}

			ClosePopup();
		}

		private void OnAdCompleted()
		{
			AdinCube.Rewarded.Fetch();

			if (positiveCallback != null)
			{
				positiveCallback();
			}

			ClosePopup();
		}

		private void ClosePopup()
		{
			BackButtonManager.Instance.RemoveLastAction();
			// Without a slider the popup is destroyed at once, with no animation.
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
