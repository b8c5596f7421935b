/*
 * A generic two-choice dialog with caller-supplied message, button labels and callbacks. Both
 * buttons, and the back press registered in Awake, close the popup first and then run their
 * callback. The callback therefore runs as the slide-out starts, not after it ends.
 */
using System;
using DarkTonic.MasterAudio;
using GameAnalyticsSDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class OptionsPopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private TextMeshProUGUI message;
		[SerializeField]
		private TextMeshProUGUI positiveText;
		[SerializeField]
		private TextMeshProUGUI negativeText;

		[SerializeField]
		private Button positiveButton;
		[SerializeField]
		private Button negativeButton;

		[SerializeField]
		private MenuSlider slider;

		#endregion

		#region Fields

		private Action positiveCallback;
		private Action negativeCallback;

		#endregion

		#region Unity Methods

		void Awake()
		{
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
		}

		#endregion

		#region Other Methods

		public void Init(string message, string positiveText, string negativeText, Action positiveCallback, Action negativeCallback)
		{
			slider.HideInstantly();
			slider.Show();

			// The message, label and button fields are used without null checks, so all of them
			// must be assigned in the prefab.
			this.message.text = message;

			this.positiveText.text = positiveText;
			this.negativeText.text = negativeText;

			this.positiveCallback = positiveCallback;
			this.negativeCallback = negativeCallback;
		}

        private void OnPositiveButton()
        {
			// Closing first pops this popup's back action before the callback runs.
			// RemoveLastAction then cannot remove an action that the callback pushes for a new
			// popup.
			ClosePopup();

			if (positiveCallback != null)
			{
				positiveCallback();
			}
		}

		private void OnNegativeButton()
		{
			ClosePopup();

			if (negativeCallback != null)
			{
				negativeCallback();
			}
		}

		private void ClosePopup()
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
