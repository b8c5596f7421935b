/*
 * Shows a text message in a sliding panel until the close button or a back press dismisses it.
 * Init must be called to slide the panel in, set the text and register the back action. Closing by
 * button plays a sound, pops the back action and then slides out before destroying the popup.
 */
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class BelviniaMessagePopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private TextMeshProUGUI message;
		[SerializeField]
		private Button closeButton;

		[SerializeField]
		private MenuSlider slider;

		#endregion

		#region Unity Methods

		void Awake()
		{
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

		public void Init(string messageText)
		{
			// Hiding instantly and then showing makes the panel slide in from its hidden position,
			// whatever state the prefab was left in.
			slider.HideInstantly();
			slider.Show();
			message.text = messageText;
			// The back action is HidePopup itself, so a back press slides the panel out without
			// the button sound and without calling RemoveLastAction from this class.
			BackButtonManager.Instance.AddSubBackAction(HidePopup, false);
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
