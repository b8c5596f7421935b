using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

namespace Selrolor.WelnoNex.UI
{
	public class MessagePopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private TextMeshProUGUI title;
		[SerializeField]
		private TextMeshProUGUI message;
		[SerializeField]
		private Button button;
		[SerializeField]
		private TextMeshProUGUI buttonText;

		#endregion

		#region Fields

		private Action buttonCallback;

		#endregion

		#region Unity Methods

		void Start()
		{
			if (button)
			{
				// The button only closes the pop-up; the callback runs from DestroyPopup.
				button.onClick.AddListener(DestroyPopup);
			}
            // A null back action means the back button does nothing while the message is open.
            BackButtonManager.Instance.AddSubBackAction(null, true);
		}

		void OnDestroy()
		{
			if (button)
			{
				button.onClick.RemoveListener(DestroyPopup);
			}
		}
		#endregion

		#region Other Methods

		public void Init(string popupTitle, string popupMessage, string popupButtonText, Action popupCallback)
		{
			if (title)
			{
				title.text = popupTitle;
			}
			if (message)
			{
				message.text = popupMessage;
			}
			if (buttonText)
			{
				buttonText.text = popupButtonText;
			}
			buttonCallback = popupCallback;
		}

		/// <summary>
		/// Takes this pop-up's back action off first, then runs the callback before the base
		/// destroy, so the callback can still open another pop-up, as the retry flow does.
		/// </summary>
		public override void DestroyPopup()
		{
			MasterAudioHelper.PlayButtonSound();

            BackButtonManager.Instance.RemoveLastAction();

			if (buttonCallback != null)
			{
				buttonCallback();
			}

			base.DestroyPopup();
		}
		#endregion
	}
}
