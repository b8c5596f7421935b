/*
 * Asks whether to quit the current match. Leave records a loss, leaves the Photon room and loads
 * the out-game game-over scene. Stay and the back action both go through the overridden
 * DestroyPopup, which slides the panel out before the base destroy.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DarkTonic.MasterAudio;

namespace Selrolor.WelnoNex.UI
{
	public class LeavePopup : BasePopup
	{
		#region Editor Variables

		[SerializeField]
		private Button leaveButton;
		[SerializeField]
		private Button stayButton;

		[SerializeField]
		private MenuSlider slider;

		#endregion

		#region Unity Methods

		void Awake()
		{
		}

        void OnEnable()
        {
			if (leaveButton)
			{
				leaveButton.onClick.AddListener(Leave);
			}
			if (stayButton)
			{
				stayButton.onClick.AddListener(Stay);
			}
		}

		void OnDisable()
		{
			if (leaveButton)
			{
				leaveButton.onClick.RemoveListener(Leave);
			}
			if (stayButton)
			{
				stayButton.onClick.RemoveListener(Stay);
			}
		}

		private void Start()
		{
			slider.HideInstantly();
			slider.Show();
			// The back action is DestroyPopup itself. Stay additionally pops that action after
			// starting the hide.
			BackButtonManager.Instance.AddSubBackAction(DestroyPopup, false);
		}
		#endregion

		#region Other Methods

		public override void DestroyPopup()
		{
			// Wraps the base destroy in the slide-out, so every path that calls DestroyPopup
			// animates first.
			slider.Hide(base.DestroyPopup);
		}

		private void Leave()
		{
			MasterAudioHelper.PlayButtonSound();
			// Set before leaving the room and loading the scene, so the game-over scene sees a
			// loss.
			InOutGameExchangeLayer.PlayerHasWon = false;
			PhotonNetwork.LeaveRoom();
			SceneManager.LoadScene((int)RGScenes.OutGameGameOver);
		}

		private void Stay()
		{
			MasterAudioHelper.PlayButtonSound();
			DestroyPopup();
			BackButtonManager.Instance.RemoveLastAction();
		}
		#endregion
	}
}
