/*
 * Shows a racket earned as a reward, with spinning rays, confetti and an action button whose text
 * the caller sets. Init decides whether the player may dismiss the popup. With allowClose, the
 * close button and back press both close it without running the callback. Otherwise the close
 * button is hidden and the back action has no handler. The action button pops the back action,
 * slides out, then runs the callback and destroys the popup.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using DarkTonic.MasterAudio;

namespace Selrolor.WelnoNex.UI
{
	public class RacketRewardPopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private Button closeButton;

		[SerializeField]
		private Image racketIcon;

		[SerializeField]
		private Transform rays;

		[SerializeField]
		private Button actionButton;

		[SerializeField]
		private TextMeshProUGUI actionButtonText;

		[SerializeField]
		private MenuSlider slider;

		#endregion

		#region Fields

		private RacketData racketData;
		private Action callback;

		#endregion

		#region Unity Methods

		void Awake()
		{
		}

		private void Start()
		{
			slider.HideInstantly();
			slider.Show();
			rays.DOLocalRotate(new Vector3(0.0f, 0.0f, -90.0f), 6, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);

			if (actionButton)
			{
				actionButton.onClick.AddListener(ButtonAction);
			}
		}

		void OnDestroy()
		{
			if (closeButton)
			{
				// Uses RemoveAllListeners because ClosePopup is only added in Init, and only when
				// allowClose is true.
				closeButton.onClick.RemoveAllListeners();
			}

			if (actionButton)
			{
				actionButton.onClick.RemoveListener(ButtonAction);
			}
		}
		#endregion

		#region Other Methods

		public void Init(RacketData racket, bool allowClose, string buttonText, Action popupCallback)
		{
			this.racketData = racket;
			this.callback = popupCallback;
			actionButtonText.text = buttonText;

			if (racketIcon)
			{
				Sprite icon = null;
				if (UserDataManager.Instance.ResourcesManager.CustomizationIconsBundle != null)
					icon = UserDataManager.Instance.ResourcesManager.CustomizationIconsBundle.LoadAsset<Sprite>(racket.Label);

				if (icon != null)
				{
					racketIcon.sprite = icon;
				}
				else
				{
					// The icon is hidden when the bundle is not loaded or has no sprite named
					// after the racket label.
					racketIcon.gameObject.SetActive(false);
				}
			}

			if (allowClose)
			{
				closeButton.onClick.AddListener(ClosePopup);
				closeButton.gameObject.SetActive(true);
			}
			else
			{
				closeButton.gameObject.SetActive(false);
			}

			PopupManager.Instance.ShowConfetti();

			if (allowClose)
			{
				BackButtonManager.Instance.AddSubBackAction(ClosePopup, true);
			}
			else
			{
				// With closing disallowed, a back action with no handler is still pushed, so
				// ButtonAction's RemoveLastAction pops this popup's entry either way.
				BackButtonManager.Instance.AddSubBackAction(null, true);
			}
		}

		private void ButtonAction()
		{
			MasterAudioHelper.PlayButtonSound();

			BackButtonManager.Instance.RemoveLastAction();

			// Here the callback runs after the slide-out completes and just before destroy.
			slider.Hide(() => {

				if (callback != null)
				{
					callback();
				}

				DestroyPopup();
			});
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
